namespace AnimationOrTween
{
	/// <summary>
	/// The directionality of the tween, set by the Trigger.
	/// </summary>

	public enum Direction { Reverse = -1, Toggle, Forward, }

	/// <summary>
	/// Determines whether a disabled game object will be activated by the tween trigger in order for it to work.
	/// </summary>

	public enum EnableCondition { DoNothing = 0, EnableThenPlay = 1, IgnoreDisabledState = 2, };

	/// <summary>
	/// Determines whether the game object will be disabled as a result of the tween trigger (useful for hiding things).
	/// </summary>

	public enum DisableCondition { DisableAfterReverse = -1, DoNotDisable = 0, DisableAfterForward = 1, };

	/// <summary>
	/// When should the tween be triggered?
	/// </summary>

	public enum Trigger
	{
		/// <summary>
		/// Clicking, hovering or touching the tween target will trigger it using the Direction logic.
		/// </summary>

		OnClick,

		/// <summary>
		/// Hovering over the tween target will trigger it forward, unhovering it will play it in reverse.
		/// </summary>

		OnHover,

		/// <summary>
		/// Pressing on the tween target will play it forward, releasing it will play it in reverse.
		/// </summary>

		OnPress,

		/// <summary>
		/// Hovering over the tween target will trigger it. Works the same as for example OnPress.
		/// </summary>

		OnHoverTrue,

		/// <summary>
		/// Un-hovering the tween will play it forward. Works the same as OnHoverTrue, but triggers the opposite behaviour.
		/// </summary>

		OnHoverFalse,

		/// <summary>
		/// Pressing on the tween target will trigger the tween.
		/// </summary>

		OnPressTrue,

		/// <summary>
		/// Releasing the press will trigger the tween. Works the same as OnPressTrue, but triggers the opposite behaviour.
		/// </summary>

		OnPressFalse,

		/// <summary>
		/// Triggers when the object is either enabled or disabled.
		/// </summary>

		OnActivate,

		/// <summary>
		/// Triggers when the object is enabled.
		/// </summary>

		OnActivateTrue,

		/// <summary>
		/// Triggers when the object is disabled.
		/// </summary>

		OnActivateFalse,

		/// <summary>
		/// Double-clicking, hovering or touching the tween target will trigger it using the Direction logic.
		/// </summary>

		OnDoubleClick,

		/// <summary>
		/// Selecting, the tween target will trigger it forward, deselecting it will play it in reverse.
		/// </summary>

		OnSelect,

		/// <summary>
		/// Selecting, the tween target will trigger it. Works the same as for example OnPress.
		/// </summary>

		OnSelectTrue,

		/// <summary>
		/// Deselected, the tween target will play it forward. Works the same as OnSelectTrue, but triggers the opposite behaviour.
		/// </summary>

		OnSelectFalse,
	}
}
