/*
 * Logging sink with info, warning and error levels.
 */
namespace Brarovo.Front.Api.V6
{
    public interface ILog
    {
        void Info(string message);

        void Warn(string message);

        void Error(string message);
    }
}
