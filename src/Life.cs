/*
 * Counts down a lifetime and tracks hit points for the ILiving component on the same object, found
 * in Start. When the remaining time reaches dyingTime, Update refreshes the owner's display every
 * frame and kills it at zero. Losing all points shortens the remaining time to dyingTime for that
 * fade.
 */
using UnityEngine;

public interface ILiving
{
	void Kill ();
	
	void RefreshLifeDisplay();
}

public class Life : MonoBehaviour
{
	const float standardLifeTime = 4000f;
	const float dyingTime = 0.2f;
	
	ILiving living;
	
	public float Points;
	public float MaxPoints = 10f;
	
	float timeToLive;
	
	bool dying = false;
	

	public float Percent
	{
		get { return Points / MaxPoints; }
	}
	
	public float LifeTime
	{
		get { return timeToLive; }
		set { timeToLive = value; }
	}
	
	public float LifeTimeAlpha
	{
		get
		{
			if ( dying )
			{
				// Fades from 1 to 0 over the last 0.2 seconds, e.g. 0.1 left gives 0.5.
				return LifeTime / dyingTime;
			}
			else
			{
				return 1f;
			}
		}
	}
	
	public bool Dead
	{
		get { return LifeTime <= 0f; }
	}
	public bool Dying
	{
		get { return dying; }
	}
	
	public void Reset()
	{
		LifeTime = standardLifeTime;
		Points = MaxPoints;
		dying = false;
	}
	
	public void Hit( float hitPoints )
	{
		Points -= hitPoints;
		if ( Points <= 0f )
		{
			Points = 0f;
			Die ();
		}
	}
	
	public void Heal( float healPoints )
	{
		Points = Mathf.Min( Points + healPoints, MaxPoints );
	}
	
	void Die()
	{
		// Dying starts only once, so further hits during the fade do not restart it.
		if ( !Dead && !dying )
		{
			LifeTime = dyingTime;
			dying = true;
		}
	}
	
	public Life ()
	{
	}

	void Start ()
	{
		living = GetComponent(typeof(ILiving)) as ILiving;
		
		LifeTime = standardLifeTime;
		Points = MaxPoints;
	}
	
	void Update ()
	{
		timeToLive -= GameTime.deltaTime;
		
		if ( timeToLive <= dyingTime )
		{
			dying = true;
			
			living.RefreshLifeDisplay();
			
			if ( Dead )
			{
				living.Kill();
			}
		}
	}
}
