using Firebase.Auth;

/// <summary>Signs the player in (anonymously at first) and hands the user's id to the database.</summary>
public class AuthenticationControl : SingletonMono<AuthenticationControl>
{
    public FirebaseUser User { get; private set; }

    public void Init()
    {
        User = FirebaseAuth.DefaultInstance.SignInAnonymously();
        SingletonMono<DataBaseControl>.instance.Init(User.UserId);
    }

    /// <summary>Links the anonymous account to the platform's game service, keeping its id.</summary>
    public void OnLinkWithGameService()
    {
        FirebaseUser linked = FirebaseAuth.DefaultInstance.LinkWithGameService(User);
        if (linked != null)
        {
            User = linked;
        }
    }
}
