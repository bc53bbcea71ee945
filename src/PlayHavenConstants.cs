public class PlayHavenConstants {
	/// <summary>
	/// Values are implicit ordinals; inserting or reordering members renumbers every later one.
	/// </summary>
	public enum PlacementId
	{
	    /// <summary>
	    /// First member, so it holds value 0 and is the default of an unset PlacementId.
	    /// </summary>
	    none,
	
	    // Game Launch/Resume events
	    game_launch,
	    game_resume,
		
		//mission event
		mission_start,								// occurs when player enters a mission
		mission_complete,                           // occurs when player completes a mission
		tropics_complete,
		metropolis_complete,
        desert_complete,

        // hybrid events
        mission_death_no_continue,                  // occurs when player dies in a mission and declines to continue
        mission_death_continue,                     // occurs when player dies in a mission and accepts continue

        mission_aborted,							// occurs when player quits the mission early    

		// store enter/exit events
		store_enter,
		store_exit_no_purchase,
		store_exit,									// occurs when player leaves the store
		
		leveled_up,									// occurs when a player levels up
		
		more_games_opened,							// occurs when the More Games button is pressed
    }
}
