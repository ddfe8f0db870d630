/*
 * Messaging contract tied to a generic stream that can be read or replaced, plus inherited
 * release, initialization and disposal.
 */
using Nokia.Lucid.GenericStream;

using Nokia.Murzim;
using Nokia.Murzim.Connectivity;
namespace Nokia.Lucid.Integration.Murzim
{
	public interface ILucidStreamMessaging : IMurzimMessaging, IReleasable, IInitializable, System.IDisposable
	{
		GenericStream.GenericStream Stream { get; }

		void SetStream (GenericStream.GenericStream stream);
	}
}
