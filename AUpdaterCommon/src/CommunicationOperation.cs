/*
 * Base for the transfer steps queued in CommunicationManager: each holds a local and a remote
 * path, starts with status None, and performs its transfer on the shared handle passed to Execute.
 */
using SeasideResearch.LibCurlNet;

namespace AUpdaterCommon
{
    abstract class CommunicationOperation
    {
        protected string localPath;
        protected string remotePath;

        protected AUpdaterGlobal.TransferStatus operationStatus;
        public AUpdaterGlobal.TransferStatus OperationStatus
        {
            get { return operationStatus; }
            set { operationStatus = value; }
        }

        public CommunicationOperation(string localPath, string remotePath)
        {
            this.localPath = localPath;
            this.remotePath = remotePath;
            this.operationStatus = AUpdaterGlobal.TransferStatus.None;
        }

        public abstract bool Execute(Easy conn);
    }
}
