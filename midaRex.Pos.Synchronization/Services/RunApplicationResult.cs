/*
 * Carries the outcome of running an application, plus an optional exit code, as a data contract
 * serialized under the names executionResult and exitCode.
 */
using System.Runtime.Serialization;

namespace midaRex.Pos.Synchronization.Services
{
    [DataContract]
    public class RunApplicationResult
    {
        public RunApplicationResult(ExecuteApplicationResult executionResult, int? exitCode = null)
        {
            ExecutionResult = executionResult;
            ExitCode = exitCode;
        }

        [DataMember(Name = "executionResult")]
        public ExecuteApplicationResult ExecutionResult { get; private set; }

        [DataMember(Name = "exitCode")]
        public int? ExitCode { get; private set; }

        public enum ExecuteApplicationResult
        {
            /// <summary>
            /// Numbering starts at 1, so the default value 0 is not a named result;
            /// CompletedWithCode is 4.
            /// </summary>
            Success = 1,
            FileNotExists,
            SignatureIsInvalid,
            CompletedWithCode,
            UnknownError = 100
        }

        public override string ToString()
        {
            // A null ExitCode prints as empty parentheses, for example "Success ()".
            return $"{ExecutionResult} ({ExitCode})";
        }
    }
}
