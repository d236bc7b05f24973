/*
 * WCF service contract with one operation taking a path, a signature and parameters.
 */
using System.ServiceModel;

namespace midaRex.Pos.Synchronization.Services
{
    [ServiceContract]
    public interface ITroubleshooterPipeService
    {
        [OperationContract]
        RunApplicationResult ExecuteApplication(string path, string signature, string parameters);
    }
}
