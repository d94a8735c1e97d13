using System.Collections.Generic;
using Core.Interface.Service;
using jalneLor.Domain.DTOs;
using jalneLor.Domain;

namespace jalneLor.Interface.Service
{
	public interface ItsbPayeeGroupNameService
    {
		/// <summary>
		/// One page of the groups whose name contains the search value "tsbPayeeGroupName";
		/// pItemsCount is the count of all matching groups.
		/// </summary>
		IEnumerable<cysalinPayeeGroupNameDTO> SelectDataWithSearchByPage(Dictionary<string, string> pSearchValue, string pORDER, int pPageIndex, int pPageSize, out int pItemsCount);

		IEnumerable<cysalinPayeeGroupNameDTO> SelectDataByKeys(string ptsbPayeeGroupNo);

		/// <summary>
		/// Stores each group under the next free number; returns the count of rows stored.
		/// </summary>
		int NewData(List<cysalinPayeeGroupNameDTO> pDatas);

		/// <summary>
		/// Updates the group stored under ptsbPayeeGroupNoOld, its number included.
		/// </summary>
		int EditData(List<cysalinPayeeGroupNameDTO> pDatas, string ptsbPayeeGroupNoOld);

		/// <summary>
		/// Deletes the payee group identified by its group number; the return value is an int count
		/// whose meaning is set by each implementation.
		/// </summary>
		int DeleteDataByKeys(string ptsbPayeeGroupNo);
    }
}
