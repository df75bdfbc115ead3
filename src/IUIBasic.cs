/// <summary>
/// A UI element that can be hidden with one argument-free call.
/// </summary>
public interface IUIBasic {
	void Hide();
}
