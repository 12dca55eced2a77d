using UnityEngine;

/// <summary>
/// Base of the animations that play once an element is shown. Each time the component is enabled
/// it calls BeginAnimation; the derived class advances mfTime at mfRate over _Duration seconds and
/// calls PerformAnimation while mAnimationActive is set.
/// </summary>
public class PostEntryAnimation : MonoBehaviour
{
	public float _Duration = 1f;
	public bool _FrameRateDependant = true;

	protected float mfTime;
	protected int miTime;
	protected float mfRate;
	protected bool mAnimationActive;

	void OnEnable()
	{
		BeginAnimation();
	}

	public virtual void BeginAnimation()
	{
	}

	public virtual void PerformAnimation()
	{
	}
}
