using UnityEngine;

/// <summary>
/// Shared across scenes. count numbers the ad objects and is never reset here.
/// </summary>
public class MySingletonClass : MonoBehaviour
{
	public int count = 0;
	public bool started = false;
	
	///////////////////////////////////////////////        
	/////The Singleton crap
	///////////////////////////////////////////       
	private static MySingletonClass instance = null;    
	/// <summary>
	/// Reuses an instance already in the scene, and creates a GameObject with this component only
	/// when none exists.
	/// </summary>
	public static MySingletonClass Instance    
	{        
		get        
		{              
			if (instance == null)            
			{                   
				instance = FindObjectOfType(typeof(MySingletonClass)) as MySingletonClass;            
			}                
			if (instance == null)            
			{                    
				GameObject singleton = new GameObject("MySingletonClass");                    
				instance = singleton.AddComponent(typeof(MySingletonClass)) as MySingletonClass;
			}              
			return instance;            
		}        
	}       
	/// <summary>
	/// Keeps the first object alive across scene loads so count carries over between levels; a
	/// copy that a scene brings again is destroyed.
	/// </summary>
	void Awake()     
	{           
		if (instance == null)         
		{               
			instance = this;
			DontDestroyOnLoad( this );           
		}        
		else if (instance != this)
		{
			Destroy(gameObject);
		}
	}
}
