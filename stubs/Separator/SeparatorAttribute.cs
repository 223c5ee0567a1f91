// Stand-in for the Inspector separator decorator: no effect outside the editor.
public class SeparatorAttribute : UnityEngine.PropertyAttribute
{
	public SeparatorAttribute(string title) { }
}
