/*
 * Connection contract over a generic stream: exposes the stream and an identifier, allows
 * replacing the stream, and creates messaging and product-identity objects.
 */
using System;

using Nokia.Lucid.GenericStream;

using Nokia.Murzim;
using Nokia.Murzim.Connectivity;
namespace Nokia.Lucid.Integration.Murzim
{
	public interface ILucidStreamConnection : IMurzimConnection, IReleasable, IInitializable, System.IDisposable
	{
		GenericStream.GenericStream Stream { get; }
		string ConnectionId { get; }

		void SetStream(GenericStream.GenericStream stream);

		ILucidStreamMessaging CreateMessaging ();
		ILucidProductIdentity CreateProductIdentity ();
	}
}
