using System.Collections.Generic;
using Analytics;

[System.Serializable]
public class Tracker {
	
	[ System.NonSerialized ]
	public static Tracker instance = new Tracker();
	
	private string userID;
	
	// Events wait until MemoryManager has set the saved id or made a new one.
	private List<System.Action> waiting = new List<System.Action>();
	
	private Tracker () {
		instance = this;
	}
	
	public virtual string CreateNewUserID(){
		setUserID( System.Guid.NewGuid().ToString());
		return userID;
	}
	
	public virtual void setUserID( string id){
		userID = id;
		waiting.ForEach( e => e());
		waiting.Clear();
	}
	
	private void send( string eventName, params object[] values){
		waiting.Add( () => AnalyticsService.Send(userID, eventName, values));
		if( userID != null) setUserID( userID);
	}
	
	public virtual void LogTutorialView(){
		send("TutorialView");
	}
	
	public virtual void LogSoundStatus( bool enabled){
		send("SoundStatus", enabled);
	}
	
	public virtual void LogScore( GameDiff diff, int points){
		send("Score", diff, points);
	}
	
	public virtual void LogScenario( int levelId){
		send("Scenario", levelId);
	}
	
	public virtual void LogSwitchScene( string sceneName){
		send("SwitchScene", sceneName);
	}
	
	public virtual void LogCharacter( int ch){
		send("Character", ch);
	}
	
	public virtual void LogInfoView(){
		send("InfoView");
	}
	
	public virtual void LogPlayAgainCounter( int count){
		send("PlayAgainCounter", count);
	}
}
