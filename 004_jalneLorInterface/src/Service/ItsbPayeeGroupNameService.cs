using Core.Interface.Service;
using jalneLor.Domain.DTOs;
using jalneLor.Domain;

namespace jalneLor.Interface.Service
{
	public interface ItsbPayeeGroupNameService
    {
		/// <summary>
		/// Deletes the payee group identified by its group number; the return value is an int count
		/// whose meaning is set by each implementation.
		/// </summary>
		int DeleteDataByKeys(string ptsbPayeeGroupNo);
    }
}
