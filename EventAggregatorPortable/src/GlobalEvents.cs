namespace EventAggregatorPortable.GlobalEvents
{
    public enum GACategories
    {
        Application,
        Event,
        Statistics
    }

    /// <summary>
    /// Click statistics of one period.
    /// </summary>
    public class Statistics
    {
        public string Name { get; set; }

        public long ClickCounter { get; set; }
    }

    /// <summary>
    /// Click statistics are ready to be reported.
    /// </summary>
    public class StatisticsGenerated
    {
        public StatisticsGenerated(Statistics statistics)
        {
            Statistics = statistics;
        }

        public Statistics Statistics { get; set; }
    }

    /// <summary>
    /// An analytics event to report.
    /// </summary>
    public class ReportEvent
    {
        public ReportEvent(string action, long? value, GACategories category)
        {
            Action = action;
            Value = value;
            Category = category;
        }

        public string Action { get; set; }

        public long? Value { get; set; }

        public GACategories Category { get; set; }
    }

    /// <summary>
    /// The game went back to the menu.
    /// </summary>
    public class GoBackToMenu
    {
    }
}
