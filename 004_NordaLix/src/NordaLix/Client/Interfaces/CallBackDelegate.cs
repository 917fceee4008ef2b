/*
 * Signature of the callbacks passed to the IMiddlewareAccess Subscribe methods.
 */
namespace NordaLix.Client.Interfaces
{
	public delegate void CallBackDelegate(object sender, CallBackArgs args);
}
