using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Persistent singleton that keeps a count per event ID until the counts are written to
/// preferences.
/// </summary>
public class EventManager : MonoBehaviour {
	public static EventManager i;

	private static string savedEventKey = "SavedEvent_";

	public Dictionary<string, int> eventsToFlush = new Dictionary<string, int>();

	void Awake() 
	{
		if ( !i ) 
		{
			init();
		} 
		else 
		{
			Destroy( gameObject );
		}
	}
	
	void init () 
	{
		i = this;
		DontDestroyOnLoad( gameObject );
	}

	public void saveUntrackedEvent( string eventID )
	{
		// The first occurrence of an ID stores 1, and each repeat adds one.
		if ( eventsToFlush.ContainsKey( eventID ) ) {
			eventsToFlush[ eventID ]++;
		} else {
			eventsToFlush.Add( eventID, 1);
		}
	}

	public void saveToPreferences()
	{
		int counter = 0;
		foreach(KeyValuePair<string, int> entry in eventsToFlush)
		{
			PlayerPreferences.savePlayerPref( entry.Key, entry.Value);
			// Each entry also writes a marker key savedEventKey plus an index, set to the event ID.
			// Indices run from 0 in dictionary enumeration order.
			PlayerPreferences.savePlayerPref( savedEventKey + counter, entry.Key);

			++counter;
		}
	}

	public void loadFromPreferences()
	{
		int counter = 0;
		
		// Reads the consecutive markers from index 0 up to the first one missing. Counts only grow,
		// so each named event keeps the larger of its saved count and the count held in memory.
		while( PlayerPreferences.HasKey( savedEventKey + counter) )
		{
			string eventID = PlayerPreferences.getStringPlayerPref( savedEventKey + counter );
			int count;
			eventsToFlush.TryGetValue( eventID, out count );
			eventsToFlush[ eventID ] = Mathf.Max( count, PlayerPreferences.getIntegerPlayerPref( eventID ) );
			++counter;
		}

		foreach(KeyValuePair<string, int> entry in eventsToFlush)
		{
			PlayerPreferences.savePlayerPref( entry.Key, entry.Value);
		}
	}
	
}
