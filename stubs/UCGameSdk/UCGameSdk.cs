// Stand-in for the UC game SDK: never signed in, so the session id is empty.
public static class UCGameSdk
{
    public static string getSid() { return string.Empty; }
}
