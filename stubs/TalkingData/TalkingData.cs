// Stand-in for the TalkingData game-analytics SDK: records nothing.
public enum TDGAGender
{
    UNKNOWN,
    MALE,
    FEMALE
}

public enum TDGAAccountType
{
    Default,
    ANONYMOUS,
    REGISTERED
}

public class TDGAUserProfile
{
    /// <summary>
    /// The setters ignore their argument and just return the same profile.
    /// </summary>
    public TDGAUserProfile setUserId(string userId) { return this; }
    public TDGAUserProfile setAccount(string account) { return this; }
    public TDGAUserProfile setSex(TDGAGender gender) { return this; }
    public TDGAUserProfile setAccountType(TDGAAccountType type) { return this; }
}

public static class TalkingDataGA
{
    public static void Login(TDGAUserProfile profile, string gameServer) { }
    public static void Logout() { }
    public static void UpdateLevel(int level) { }
    public static void MissionCompleted(string missionId, int level) { }
}
