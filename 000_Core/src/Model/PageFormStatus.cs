namespace Core.Model
{
    /// <summary>
    /// The mode a form is opened in, from the query string formStatus.
    /// </summary>
    public enum PageFormStatus
    {
        New,
        Edit,
        Update
    }
}
