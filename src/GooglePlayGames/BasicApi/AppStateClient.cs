namespace GooglePlayGames.BasicApi
{
	/// <summary>
	/// Loads and updates the player's saved state in a numbered slot.
	/// </summary>
	public interface AppStateClient
	{
		void LoadState(int slot, OnStateLoadedListener listener);

		void UpdateState(int slot, byte[] data, OnStateLoadedListener listener);
	}
}
