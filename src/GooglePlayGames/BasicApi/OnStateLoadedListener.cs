namespace GooglePlayGames.BasicApi
{
	/// <summary>
	/// Receives the results of AppStateClient calls.
	/// </summary>
	public interface OnStateLoadedListener
	{
	}
}
