// Stands in for the PlayFab SDK's error object (PlayFab.PlayFabError), passed to a request's error callback.
namespace PlayFab
{
    public class PlayFabError
    {
        public string ErrorMessage;

        public override string ToString()
        {
            return "PlayFabError: " + ErrorMessage;
        }
    }
}
