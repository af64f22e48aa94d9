using System;

namespace SplashScreenSpace
{
    /// <summary>
    /// Receives what the program reports while it starts (activity, message, progress, version and
    /// the roles turned on) and keeps the latest of each, so a splash window opened later still
    /// shows them. Changed is raised on the caller's thread after every value received.
    /// </summary>
    public sealed class MessageListener
    {
        private static readonly MessageListener instance = new MessageListener();

        public static MessageListener Instance
        {
            get { return instance; }
        }

        public event EventHandler Changed;

        public string Activity { get; private set; } = "";
        public string Message { get; private set; } = "";
        public string Version { get; private set; } = "";
        public int Progress { get; private set; } = 0;
        public bool SuperDalteno { get; private set; } = false;
        public bool BetaTester { get; private set; } = false;
        public bool SuperUser { get; private set; } = false;

        private MessageListener()
        {
        }

        public void ReceiveActivity(string pActivity)
        {
            Activity = pActivity;
            OnChanged();
        }

        public void ReceiveMessage(string pMessage)
        {
            Message = pMessage;
            OnChanged();
        }

        public void ReceiveVersion(string pVersion)
        {
            Version = pVersion;
            OnChanged();
        }

        public void ReceiveProgress(int pProgress)
        {
            Progress = pProgress;
            OnChanged();
        }

        public void ReceiveSuperDalteno(bool pSuperDalteno)
        {
            SuperDalteno = pSuperDalteno;
            OnChanged();
        }

        public void ReceiveBetaTester(bool pBetaTester)
        {
            BetaTester = pBetaTester;
            OnChanged();
        }

        public void ReceiveSuperUser(bool pSuperUser)
        {
            SuperUser = pSuperUser;
            OnChanged();
        }

        private void OnChanged()
        {
            EventHandler handler = Changed;
            if (handler != null)
            {
                handler(this, EventArgs.Empty);
            }
        }
    }
}
