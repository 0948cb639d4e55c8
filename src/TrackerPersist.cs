/*
 * Keeps its object alive across scene loads and, when destroyed, has MemoryManager log the play
 * counter.
 */
using UnityEngine;
using System;


	[Serializable]	public class TrackerPersist : MonoBehaviour
	{
		public virtual void  Start (){
			DontDestroyOnLoad(this);
		}
		public virtual void  Update (){}
		public virtual void  OnDestroy (){
			MemoryManager.logPlayCounter();
			Debug.Log("Entro al Destroy de TrackerPersist");
		}




































		public virtual void  Main (){}
	}
