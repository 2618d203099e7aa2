/// <summary>
/// Where a scene change stands, as the loading screen (GUILoading) follows it.
/// </summary>
public enum LoadingState
{
	INVALID,
	REQUEST_CHANGE_SCENE,
	RECEIVE_CHANGE_SCENE,
	LOAD_SCENE,
	LOADING_SCENE,
	LOADED_SCENE,
	END,
}
