// Stand-in for the IAppServer interface of Delphi's MIDAS type library (midas.dll),
// normally reached through its interop assembly, which no registry serves.
using System;
using System.Runtime.InteropServices;

namespace Midas
{
    [Guid("1AEFCC20-7A24-11D2-98B0-C69BEB4B5B6D")]
    public interface IAppServer
    {
        object AS_ApplyUpdates(string ProviderName, object Delta, Int32 MaxErrors, out Int32 ErrorCount, ref object OwnerData);
        object AS_GetRecords(string ProviderName, Int32 Count, out Int32 RecsOut, Int32 Options, string CommandText, ref object Params, ref object OwnerData);
        object AS_DataRequest(string ProviderName, object Data);
        object AS_GetProviderNames();
        object AS_GetParams(string ProviderName, ref object OwnerData);
        object AS_RowRequest(string ProviderName, object Row, Int32 RequestType, ref object OwnerData);
        void AS_Execute(string ProviderName, string CommandText, ref object Params, ref object OwnerData);
    }
}
