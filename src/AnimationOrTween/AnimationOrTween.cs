namespace AnimationOrTween
{

// Direction that an animation or tween should play
public enum Direction {
	/// <summary>
	/// The values are set explicitly. Forward and Reverse sit either side of Toggle at zero.
	/// </summary>
	Reverse = -1,
	Toggle = 0,
	Forward = 1,
}

// What to do when the animation or tween gets enabled
public enum EnableCondition {
	/// <summary>
	/// Zero is DoNothing, so an unset field does nothing.
	/// </summary>
	DoNothing = 0,
	EnableThenPlay = 1,
	IgnoreDisabledState = 2,
}

// How an animation or tween should behave when it gets disabled
public enum DisableCondition {
	/// <summary>
	/// The signs match Direction: -1 for reverse and 1 for forward.
	/// </summary>
	DisableAfterReverse = -1,
	DoNotDisable = 0,
	DisableAfterForward = 1,
}

// Input event that starts an animation or tween
public enum Trigger {
	/// <summary>
	/// The values run without gaps from 0 to 13. Add new ones at the end.
	/// </summary>
	OnClick = 0,
	OnHover = 1,
	OnPress = 2,
	OnHoverTrue = 3,
	OnHoverFalse = 4,
	OnPressTrue = 5,
	OnPressFalse = 6,
	OnActivate = 7,
	OnActivateTrue = 8,
	OnActivateFalse = 9,
	OnDoubleClick = 10,
	OnSelect = 11,
	OnSelectTrue = 12,
	OnSelectFalse = 13,
}
};
