using UnityEngine;

public class PostEntryScale : PostEntryAnimation {

	/// <summary>
	/// <para>Changes the Scale of a UI Element from 0 by a given animation curve.</para>
	/// </summary>

	private Vector3 _Scale = new Vector3( 0, 0, 0 );
	private Vector3 _CurrentScale = new Vector3( 0, 0, 0 );
	private bool mIsPaused;
	
	public AnimationCurve _Curve; // Curve to animate the UI element by
	
	// Use this for initialization
	// Subscribe to the pause and resume events
	void Start()
	{
		BBEventManager.GamePause += Pause;
		BBEventManager.GameResume += Resume;
	}

	// Unsubscribe, so the static events hold no handlers of a destroyed element
	void OnDestroy()
	{
		BBEventManager.GamePause -= Pause;
		BBEventManager.GameResume -= Resume;
	}
	
	// Prepares the variables for an update and saves the initial scale of the object
	public override void BeginAnimation()
	{
		mfTime = 0.0f;
		miTime = 0;
		// Seconds become a per-second rate. A _Duration of 2 gives 0.5, so the fixed 0.02 step
		// adds 0.01 per frame and reaches 1 after 100 frames. A zero duration makes the rate
		// infinite.
		mfRate = 1.0f / _Duration;
		// The curve multiplies this saved size, so a curve value of 1 restores the size the
		// element had when the animation began.
		_Scale = gameObject.transform.localScale;
		_CurrentScale = _Scale;
		mAnimationActive = true;
	}
	
	// Performs the animation using the supplied curve to scale the object.
	public override void PerformAnimation()
	{ 
		//  define the variables
		float CurveEvaluationTime;
		
		//  Evaluate the animation curve using the time between 0 and 1 from mfTime variable.
		CurveEvaluationTime = _Curve.Evaluate( mfTime );
		
		//  Set the width and height in the _CurrentScale
		_CurrentScale.x = _Scale.x * CurveEvaluationTime;
		// Only width and height follow the curve. z keeps the value copied from _Scale in
		// BeginAnimation.
		_CurrentScale.y = _Scale.y * CurveEvaluationTime;
		
		//  Change the scale of the UI object to the new scale.
		this.gameObject.transform.localScale = _CurrentScale;
	}
	
	// Update is called once per frame
	void Update()
	{
		// Do we have the animation activated
		// we don't need to worry about manually disabling the accessibility of this script as Unity handles it automatically.
		if ( mAnimationActive && !mIsPaused )
		{
			// are we frame rate dependant, if so use Delta time as Frames per sec increase.
			if ( _FrameRateDependant )
				mfTime += mfRate * Time.deltaTime;
			else // If not FR DEP use 0.02 frame rate thus 50 fps (runs at same rate on all platforms)
				mfTime += mfRate * 0.02f;
	
			//  Get the int value of mfTime
			miTime = (int)mfTime;
			
			//  if mfTime is greater than 2... Then remove the int part which means that animation will play once more...
			if ( mfTime >= 2.0f )
				mfTime -= miTime;
			
			// Animate and update the object
			PerformAnimation();
		}
	}
	
	void Pause()
	{
		// While this is set, Update does not advance mfTime, so the animation resumes from where
		// it stopped.
		mIsPaused = true;
	}
	
	void Resume()
	{
		mIsPaused = false;
	}
}
