using UnityEngine;

[System.Serializable]
public class PlatformsController : MonoBehaviour
{
	
	public int minDistanceToPaint=50;
	
	[System.NonSerialized]
	public static PlatformsController instance;
	
	public GameObject pltfRockPrefab;
	public GameObject pltfRoundPrefab;
	public GameObject pltfConePrefab;
	
	[System.NonSerialized]
	public static int anchorOfLevel=30;		//Distance of the platforms from center player.
	[System.NonSerialized]
	public static int anchorOnStartLevel=anchorOfLevel;
	
	[System.NonSerialized]
	public static int centerOfLevel=0;		//Point medio hacia derecha o izquierda donde se crean la plataformas
	public int platformInstancesNumber=20;	//Number of platforms in scene
	
	public int columnsOfPlatforms=3;	//Number of columns of platforms to create
	
	[System.NonSerialized]
	public static int nextRowDistance=15;	//Distance of next line.
	[System.NonSerialized]
	private static GameObject[] platforms;	//Array of platforms instances
	[System.NonSerialized]
	private static float lastPlatformPosZ=0;	//Last position of platform in the level
	
	[System.NonSerialized]
	private static int[] columnsSetteds;		//If were setted a column, this mark in 1
	[System.NonSerialized]
	private static bool moveToNextRow=false;	//Boolean for instantiate platforms in an array
	[System.NonSerialized]
	private static int numberOfPlatformsInThisRow;
	[System.NonSerialized]
	public static int randomDeltaPlattformAppearValue=5;	//Delta of random for spawning platforms
	
	[System.NonSerialized]
	public static int distanceOffScreenPlatformToRespawn=10;	//When distanceOffScreenPlatformToRespawn is greater than this number, we respawn the platform
	
	
	//Utils
	private int columnsOnStartLevel;
	private int columnAnchor;
	private int COLUMN_NOT_SETTED=0;
	private int COLUMN_SETTED=1;
	// Use this for initialization
	
	public PlatformsController()
	{
		columnsOnStartLevel=columnsOfPlatforms;
		// Runs in the constructor with field initializers, so inspector changes to
		// columnsOfPlatforms are not seen here; with defaults 30/3 gives a column spacing of 10.
		columnAnchor= anchorOfLevel/columnsOnStartLevel;
	}
	public virtual void  Awake (){
		instance=this;
		createLevel();
	}
	
	public virtual void  Start (){
		
	}
	
	// Update is called once per frame
	public virtual void  Update ()
	{
		
	}
	//Create initial level, called only one time
	public virtual void  createLevel (){
	
		// Builds a fixed pool of platforms once; later rows reuse these instances instead of
		// instantiating new ones.
		platforms=new GameObject[platformInstancesNumber];
		columnsSetteds=new int[columnsOfPlatforms];
		
		for(int i=0;i<platforms.Length;i++)
		{
			GameObject obj=null;
			// Worlds 0 and 3 share the round prefab; any other world value leaves a null slot in
			// the pool.
			int typeOfObstacle=Configuration.instance.getCurrentWorld();
  		if(typeOfObstacle==0){
                    obj=((GameObject)Object.Instantiate(pltfRoundPrefab, Vector3.zero, Quaternion.identity ));
                }else if(typeOfObstacle==1){//Winter
                    obj=((GameObject)Object.Instantiate(pltfConePrefab, Vector3.zero, Quaternion.identity ));
                }else if(typeOfObstacle==2){	//Halloween
                    obj=((GameObject)Object.Instantiate(pltfRockPrefab, Vector3.zero, Quaternion.identity ));
                }else if(typeOfObstacle==3){//Robot
                    obj=((GameObject)Object.Instantiate(pltfRoundPrefab, Vector3.zero, Quaternion.identity ));
                }
			platforms[i]=obj;
			
		}
	}
	
	//Restart level when finish, all platformsScript are reiniciated
	public virtual void  restartLevel (){
		// Restores all shared static layout state, since statics outlive the scene and would carry
		// the previous run's columns and centre.
		anchorOfLevel=anchorOnStartLevel;
		centerOfLevel=0;
		lastPlatformPosZ=0;
		columnsOfPlatforms=columnsOnStartLevel;
		columnsSetteds=null;
		columnsSetteds=new int[columnsOfPlatforms];
		
		// Forces the first request to open a fresh row; lastPlatformPosZ starts at 3 so that row
		// lands just ahead of the origin.
		moveToNextRow=true;
		lastPlatformPosZ=3;
		
		// Only the first platform gets true, so it is treated differently from the rest when
		// respawning.
		for(int i=0;i<platforms.Length;i++)
			((PlatformScript)platforms[i].GetComponent(typeof(PlatformScript))).respawnAhead(i==0);
	}
	
	//This function return a random position in niveles level having in count the next row to be painted.
	public virtual Vector3 GetRandomPlatformPosition (int levelDiff)
	{
		float columnDiameter=0;
		float randomDeltaPlattform=0;
		
		
		//Determinar si se mueve a la siguiente fila, o se queda en la misma:
		//Si todas estan rellenas,moveToNextRow=true , si no se queda en false
		if(moveToNextRow){
			moveToNextRow=false;
			numberOfPlatformsInThisRow=0;	//Inicializamos el numero de platforms creadas en una row a cero
			//Inicializamos las columnas
			for(int f=0;f<columnsSetteds.Length;f++)
				columnsSetteds[f]=COLUMN_NOT_SETTED;
			
			//Determinamos la siguiente distancia entre plataformas en de acuerdo a la distancia actual de la plataforma.
			switch(levelDiff)
			{   case 0: 
					columnDiameter=0.6f;
					randomDeltaPlattform=randomDeltaPlattformAppearValue*0;
					break;
			    case 1: 
					columnDiameter=0.8f;					
					randomDeltaPlattform=randomDeltaPlattformAppearValue*0.6f;
					break;							
	            case 2: 
					columnDiameter=1f;	
					randomDeltaPlattform=randomDeltaPlattformAppearValue*0.7f;
					break;
	            case 3: 
					columnDiameter=1.2f;
					randomDeltaPlattform=randomDeltaPlattformAppearValue*0.9f;
					break;			       
	            case 4: 
					columnDiameter=1.3f;					
					randomDeltaPlattform=randomDeltaPlattformAppearValue*1;
					break;	
			}
			// Row gap scales with difficulty, e.g. 15*1.3 = 19.5 units at difficulty 4 versus 9 at
			// difficulty 0.
			lastPlatformPosZ+=nextRowDistance*columnDiameter;
		}
		
		//GetRandomColumn to paint
		int column=UnityEngine.Random.Range(0,columnsOfPlatforms);
		
		//If column is setted, find the next free column, and if not found the next, start from columns begin
		if(columnsSetteds[column]==COLUMN_SETTED){
			
			// Scans right for a free column and wraps to 0 when the end is reached.
			for(;column<columnsSetteds.Length && columnsSetteds[column]==COLUMN_SETTED;column++){
			}
			if(column>=columnsSetteds.Length)
				column=0;
		}
		
		//Find a not free column
		if(columnsSetteds[column]==COLUMN_SETTED)
			for(;column<columnsSetteds.Length && columnsSetteds[column]==COLUMN_SETTED;column++){
		}
		
		// Guards against an index past the column array if columnsOfPlatforms and columnsSetteds
		// got out of step; it resyncs the count instead of throwing.
		try {
			columnsSetteds[column]=COLUMN_SETTED;	
		} catch(System.Exception e) {
			Debug.Log("error fixed");
			columnsOfPlatforms=columnsSetteds.Length; 
		}
		
		
		//Determinamos un delta random para las posiciones de cada plataforma
		float rndX=UnityEngine.Random.Range(-randomDeltaPlattform/2, randomDeltaPlattform/2);
		float rndY=UnityEngine.Random.Range(-randomDeltaPlattform/2, randomDeltaPlattform/2);
		float rndZ=UnityEngine.Random.Range(-randomDeltaPlattform/2, randomDeltaPlattform/2);
		
		//Calculamos posX: Determinamos la posicion inicial de la fila
		int posX=(anchorOfLevel/columnsOfPlatforms)*column  ;
		posX-=( (anchorOfLevel-columnAnchor)/2 );
		//Adicionamos el centro de la fila
		posX+=centerOfLevel;
		
		
		numberOfPlatformsInThisRow++;	//Se adiciona una plataforma a la row
		
		Vector3 newPosPlat=new Vector3(posX+rndX,rndY,lastPlatformPosZ+rndZ);
		// A full row always moves on; at difficulty 2 and above a partly filled row may also close
		// early, leaving gaps to jump over.
		if(numberOfPlatformsInThisRow==columnsOfPlatforms)
			moveToNextRow=true;	//Move to next row
		else 
			switch(levelDiff){
			case 0:
			case 1: //Las caidas son faciles no genere para mover a la siguiente row
				break;
			case 2://Randomly change of row 50%, almost half of row
				if(numberOfPlatformsInThisRow > columnsOfPlatforms/2){
					// Range(0,10) yields 0..9, so >5 is 4 in 10, >4 is 5 in 10, >3 is 6 in 10.
					if(UnityEngine.Random.Range(0,10)>5)
						moveToNextRow=true;	//Move to next row
				}
			break;
			case 3://Randomly change of row 60%, almost half of row
				if(numberOfPlatformsInThisRow >= columnsOfPlatforms/2){
					if(UnityEngine.Random.Range(0,10)>4)
						moveToNextRow=true;	//Move to next row
				}
			break;
			case 4://Randomly change of row 65%, almost half of row
				if(numberOfPlatformsInThisRow >= columnsOfPlatforms/2){
					if(UnityEngine.Random.Range(0,10)>3)
						moveToNextRow=true;	//Move to next row
				}
			break;
		}	
		return newPosPlat;
	}	
	
	
	//------------------------------------------------------------------
	//------------------------- NIVEL ----------------------------------
	//------------------------------------------------------------------
	public virtual int getLevelCenter (){
		return centerOfLevel;
	}
	
	public virtual void  setNumberOfColumnsInLevel (int cols){
		Debug.Log("Columnas:"+cols);
		columnsOfPlatforms=cols;
		columnsSetteds=null;
		columnsSetteds=new int[columnsOfPlatforms];
		// Keeps per-column spacing constant, so the level widens with more columns; the centre
		// gets a random offset that narrows as cols grows.
		anchorOfLevel=columnAnchor*columnsOfPlatforms;
		centerOfLevel=UnityEngine.Random.Range(	-anchorOnStartLevel/(cols+1) , anchorOnStartLevel/(cols+1) );
		moveToNextRow=true;
	}
	
	public virtual void setToColorQuest (){
		for(int i=0;i<platforms.Length;i++){
			// Only platforms more than minDistanceToPaint ahead of the player are recoloured, so
			// nearby ones keep their colour.
			int limit=(int)Level.instance.getDistance() + minDistanceToPaint;
			if(platforms[i].transform.position.z  >limit ){
				((PlatformScript)platforms[i].GetComponent(typeof(PlatformScript))).setQuestColor();
			}
		}
	}

}
