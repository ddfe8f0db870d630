using Nokia.Murzim;
using Nokia.Murzim.Connectivity;
namespace Nokia.Lucid.Integration.Murzim
{
	/// <summary>
	/// Represents a Lucid product information component.
	/// </summary>
	public interface ILucidProductIdentity : IMurzimProductIdentity, IInitializable, IReleasable
	{
	}
}
