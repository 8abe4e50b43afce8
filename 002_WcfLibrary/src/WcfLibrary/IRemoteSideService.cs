/*
 * The hosted service object implements this. ServiceSideServer keeps its host open until
 * WaitToClose returns.
 */
namespace WcfLibrary {
    public interface IRemoteSideService {
        void WaitToClose();
    }
}
