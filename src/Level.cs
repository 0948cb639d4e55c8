/*
 * Tracks one run's state, distance, points and difficulty. restartLevel sets up either a tutorial
 * run or a normal run whose record comes from the top ranking entry. updateDistance is fed the
 * travelled distance, awards points, and raises difficulty once a distance budget is used up.
 * Difficulty climbs one step at a time from the chosen mode's minimum to its maximum, then
 * switches to random picks that also set the platform column count through PlatformsController.
 */
using UnityEngine;
using System;

[System.Serializable]
public class Level {

	
	[System.NonSerialized]
	public static int MIN_RECORD = 150;

	private float 	distance;
	private int 	distanceMts;
	private int 	points;
	private int 	gameState;
	
	private int 	gameDiff;
	private int 	inLevelDiff;
	private int 	minDiff;
	private int 	maxDiff;
	private bool 	aleatoryDiff;
	private int		diffDistance;
	private float	diffDistanceTraveled;
	
	
	private int recordScore;
	
	
	
	[System.NonSerialized]
	public static bool singleColumn;
	
	private int INVALID_OPTION = -9999;

	
	[System.NonSerialized]
	public static Level instance = new Level();
	
	/// <summary>
	/// Level lives for the whole program; changeInLevelDiff reaches the current scene's
	/// PlatformsController through its instance.
	/// </summary>
	private Level () {
		instance = this;
	}
	
	public virtual void restartLevel(){
		if( Configuration.instance.onTutorial){
			gameDiff = 0;
			inLevelDiff =0;
			distance =0;
			distanceMts= 0;
			points =0;
			gameState = STATE.TUTORIAL;
		}else{
			setInLevelDiffAtStart();
			distance =0;
			distanceMts= 0;
			points =0;
			gameState = STATE.IDLE;
			recordScore = MemoryManager.recordPointsValue( 0, Configuration.instance.getLevelDiff());
			// Records below MIN_RECORD are replaced by an unreachable value, so isRecord cannot
			// succeed against them.
			if(recordScore < MIN_RECORD){
				recordScore = 999999999;
			}
		}
	}
	
	public virtual int getState(){
		return gameState;
	}
	
	public virtual void setState( int state){
		gameState = state;
	}
	
	
	
	public virtual void updateDistance(float dist, bool canChangeDiff, bool onFire ){
		int oldInt = (int) distance;
		distance = dist;
		// Meters are half the raw distance, truncated: a distance of 10.4 gives 5.
		int newDistanceInt = (int) (distance / 2);
		if( distanceMts < newDistanceInt){
			distanceMts = newDistanceInt;
			// Points grow once per call that passes a new meter, not once per meter crossed: 5
			// while on fire, otherwise 1.
			if( onFire){
				points +=5;
			}else{
				points ++;
			}
			// Adds the gain since the previous distance's integer part: going from 9.7 to 10.4
			// adds 1.4.
			diffDistanceTraveled += (distance - oldInt);
			if( canChangeDiff && diffDistanceTraveled > diffDistance){
				changeInLevelDiff();
			}
		}


	}
	
	public virtual void updateTutoDistance( float dist){
		distance = dist;
		
		int newDistanceInt = (int) (distance / 2);
		if( distanceMts < newDistanceInt){
			distanceMts = newDistanceInt;
		}
	}
	
	
	
	
	public virtual bool isRecord(){
		if(points > recordScore){
			// Raising the record after the first success keeps the rest of the run from reporting
			// another record.
			recordScore = 999999999;
			return true;
		}else{
			return false;
		}
	}
	
	public virtual float getDistance(){
		return distance;
	}
	
	public virtual int getDistanceInMts(){
		return distanceMts;
	}
	
	public virtual int getInLevelDiff(){
		return inLevelDiff;
	}
	
	public virtual int getPoints(){
		return points;
	}
	
	public virtual int getGameDiff(){
		return gameDiff;
	}
	
	public virtual void addPoints(int pts)
	{
		points += pts;
	}
	
	public virtual bool isPaused(){
		// Also counts as paused while TutorialManager.tutoPaused is set, whatever the game state.
		return gameState == STATE.PAUSE || TutorialManager.tutoPaused;
	}
	
	public virtual bool isPlaying(){
		return gameState == STATE.PLAYING;
	}
	
	public virtual bool isIdle(){
		return gameState == STATE.IDLE;
	}
	
	public virtual bool isFinished(){
		return gameState == STATE.DYING || gameState == STATE.END;
	}

	
	public virtual string getInLevelDiffName(){
		string nameDiff = "name";
		switch(inLevelDiff){
		case 0:
			nameDiff = "baby";
			break;
		case 1:
			nameDiff = "easy";
			break;
		case 2:
			nameDiff = "medium";
			break;
		case 3:
			nameDiff = "hard";
			break;
		case 4:
			nameDiff = "extreme";
			break;
		
		default:
			break;
		}
		
		return nameDiff;
		
	}
	
	private void setInLevelDiffAtStart(){
		gameDiff = Configuration.instance.getLevelDiff();
		aleatoryDiff = false;
		diffDistanceTraveled = 0;
		// Mode 0 spans difficulties 0–2, mode 1 spans 1–3 and mode 2 spans 2–4; other modes keep
		// the previous span.
		switch (gameDiff){
			case 0:
				minDiff = 0;
				maxDiff = 2;
				break;
			case 1:
				minDiff = 1;
				maxDiff = 3;
				break;
			case 2:
				minDiff = 2;
				maxDiff = 4;
				break;
			default:
				break;
		}
		// Starting one below the minimum lets the next call's step land exactly on minDiff.
		inLevelDiff = minDiff-1;
		changeInLevelDiff();
	}
	
	private void changeInLevelDiff(){
		if( aleatoryDiff ){
			// Range's int upper bound is exclusive, hence maxDiff + 1.
			inLevelDiff = UnityEngine.Random.Range( minDiff, maxDiff + 1);
			int numberOfColumns;
			switch (inLevelDiff){
				case 0:
				case 1:
					// Range(3,4) always yields 3; Range(2,5) gives 2–4 columns and Range(1,5)
					// gives 1–4.
					numberOfColumns = UnityEngine.Random.Range(3,4);
					break;
				case 2:
					numberOfColumns = UnityEngine.Random.Range(2,5);
					break;
				case 3:
				case 4:
					numberOfColumns = UnityEngine.Random.Range(1,5);
					break;
				default:
					numberOfColumns = 3;
					break;
			}
			PlatformsController.instance.setNumberOfColumnsInLevel( numberOfColumns );
			singleColumn = numberOfColumns == 1;
			
		}else{
			if( inLevelDiff < maxDiff){
				inLevelDiff ++;
				if( inLevelDiff == maxDiff ){
					aleatoryDiff = true;
				}
			}
		}
		
		// singleColumn changes only during random picks. With diffDistanceSetter at 200, one
		// column gives 66; otherwise Range(134, 266) yields 134 to 265.
		if( singleColumn ){
			diffDistance = diffDistanceSetter / 3;
		}else{
			diffDistance = UnityEngine.Random.Range( diffDistanceSetter - diffDistanceSetter/3, diffDistanceSetter + diffDistanceSetter / 3 );
		}
		diffDistanceTraveled = 0;
	}
	
	public int diffDistanceSetter = 200;
	
	
	public virtual void Main (){
	}
				
}
