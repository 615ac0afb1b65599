/*
 * Defines a contract for types that return an independent deep copy of T.
 */
namespace RemoteStatus.IpHlpApi.Abstraction
{
    public interface IDeepCopy<T>
    {
        T DeepCopy();
    }
}
