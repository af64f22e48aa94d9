/*
 * Carries a transfer's expected total and the amount done so far, as the doubles libcurl passes to
 * its progress callback.
 */
using System;

namespace AUpdaterCommon
{
    public class TransferProgressEventArgs : EventArgs
    {
        private double total;
        private double actual;

        public double Total
        {
            get { return total; }
            set { total = value; }
        }

        public double Actual
        {
            get { return actual; }
            set { actual = value; }
        }

        public TransferProgressEventArgs(double pTotal, double pActual)
        {
            total = pTotal;
            actual = pActual;
        }
    }
}
