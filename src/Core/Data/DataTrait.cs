/// <summary>
/// Base for character traits: it stores whether the trait is positive, gives subclasses an NGUI
/// colour tag from that (green when positive, red otherwise), and requires each subclass to produce
/// a tooltip description.
/// </summary>
public abstract class DataTrait
{
	public readonly bool _IsPositive;
	public readonly float[] _Parms;

	public abstract string GetDesc (string defaultColorEncoded = null);

	public DataTrait (bool isPositive)
	{
		_IsPositive = isPositive;
	}

	protected string _nguiEncodedCol { get { return _IsPositive ? "[00FF00]" : "[FF0000]"; } }
}
