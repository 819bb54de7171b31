namespace AdminApplication.ViewModels
{
    /// <summary>
    /// The Run a Query page is a placeholder and binds nothing yet.
    /// </summary>
    public class QueryViewModel : BaseViewModel
    {
    }
}
