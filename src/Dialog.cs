namespace Jalsato
{
	/// <summary>
	/// Common base of RequestDialog and ShareDialog.
	/// </summary>
	public abstract class Dialog
	{
	}
}
