namespace CyveDex.Controls
{
	#region IButton interface
	/// <summary>
	/// IButton is an interface that allows other controls to communicate with 
	/// buttons through their name, their pressed state and a ValueChanged event.
	/// </summary>
	public interface IButton
	{
		/// <summary>
		/// Other controls find a button by this name.
		/// </summary>
		string Name   {get;}
		/// <summary>
		/// Lets another control force the pressed state, for example to release the other buttons
		/// in a group.
		/// </summary>
		void SetButtonState(bool Pressed);
		/// <summary>
		/// Raised when the pressed state changes, so linked buttons can react.
		/// </summary>
		event ValueChangedEventHandler ValueChanged;
	}
	#endregion

	#region Public Types
	/// <summary>
	/// The states of the button component.
	/// </summary>
	public enum ButtonStates{Pressed = 1024, Unpressed=0, Invalid=256}

	/// <summary>
	/// The types available for restoring the button to its unpressed state after being pressed -
	/// <list type="bulleted">
	///	<item><term>normal</term><description>Only return when not pressed</description></item>
	/// <item><term>sticky</term><description>Once pressed once, stick in pressed state, until next pressed.</description></item>
	/// <item><term>auto-return</term><description>As soon as the script target executes, button return, until next pressed.</description></item>
	/// </list>
	/// </summary>
	public enum ButtonReturnTypes {Normal=0, Sticky=1, AutoReturn=2}


	/// <summary>
	/// The styles of button component.
	/// </summary>
	public enum ButtonStyles {Button=0, CheckBox=1, RadioButton=2}

	/// <summary>
	/// The directions in which the text of a button reads.
	/// </summary>
	public enum TextOrientations {Normal=0, Right=1, Left=2, Inverted=3}
	#endregion
}
