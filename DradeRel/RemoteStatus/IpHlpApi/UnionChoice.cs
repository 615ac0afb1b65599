/*
 * Union kinds run from 1 to 5, File through Cert, so zero names no member.
 */
namespace RemoteStatus.IpHlpApi
{
    internal enum UnionChoice
    {
        File = 1,
        Catalog,
        Blob,
        Signer,
        Cert
    }
}
