namespace Rensalio.Scheduler
{
    /// <summary>
    /// Check Mode
    /// </summary>
    public enum CheckMode
    {
        /* this is period mode
         * active period
         * interval in minutes
        */
        Period,
        /* this is daily mode
         * active period
         * daily at hours
        */
        Daily,
        /* this is signle mode
         * run one time
         * specify time to run task
        */
        Single,
    }
}
