namespace AnimationOrTween
{
	/// <summary>
	/// Animation or tween event trigger.
	/// </summary>

	public enum Trigger
	{
		/// <summary>
		/// OnClick is 0 and the default; add new members at the end to keep numbers.
		/// </summary>
		OnClick,
		OnHover,
		OnPress,
		OnHoverTrue,
		OnHoverFalse,
		OnPressTrue,
		OnPressFalse,
		OnActivate,
		OnActivateTrue,
		OnActivateFalse,
		OnDoubleClick,
		OnSelect,
		OnSelectTrue,
		OnSelectFalse
	}

	/// <summary>
	/// What to do with the animation if the object is disabled.
	/// </summary>

	public enum EnableCondition
	{
		DoNothing,
		EnableThenPlay,
	}

	/// <summary>
	/// What to do with the object if the animation has finished playing.
	/// </summary>

	public enum DisableCondition
	{
		/// <summary>
		/// Sign matches Direction: negative for reverse, positive for forward, zero neither.
		/// </summary>
		DisableAfterReverse = -1,
		DoNotDisable = 0,
		DisableAfterForward = 1,
	}

	/// <summary>
	/// Direction for tweenables that can be played in an arbitrary direction.
	/// </summary>

	public enum Direction
	{
		Reverse = -1,
		/// <summary>
		/// Toggle is 0 and therefore the default direction.
		/// </summary>
		Toggle = 0,
		Forward = 1,
	}
}
