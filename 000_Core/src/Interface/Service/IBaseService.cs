namespace Core.Interface.Service
{
    /// <summary>
    /// The namespace of the services' shared contracts; the services' own interfaces import it.
    /// </summary>
    public interface IBaseService
    {
    }
}
