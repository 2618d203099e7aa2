/// <summary>
/// The action of the Wandoujia activity's doSomeThing entry; the number is what it receives.
/// </summary>
public enum WDJMethod
{
	login,
	logout,
	pay,
	relogin,
}
