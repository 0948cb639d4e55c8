/*
 * Sends analytics events through AnalyticsService.Send, each tagged with the stored user ID. That
 * ID comes from setUserID or from CreateNewUserID, which makes a new GUID. Until either runs,
 * events go out with a null ID. Each Log method passes its event name and values to the private
 * send.
 */
using Analytics;

[System.Serializable]
public class Tracker {
	
	[ System.NonSerialized ]
	public static Tracker instance = new Tracker();
	
	private string userID;
	
	private Tracker () {
		instance = this;
	}
	
	/// <summary>
	/// Returns the new ID, which also becomes the one sent with every later event.
	/// </summary>
	public virtual string CreateNewUserID(){
		setUserID( System.Guid.NewGuid().ToString());
		return userID;
	}
	
	public virtual void setUserID( string id){
		userID = id;
	}
	
	private void send( string eventName, params object[] values){
		AnalyticsService.Send(userID, eventName, values);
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
