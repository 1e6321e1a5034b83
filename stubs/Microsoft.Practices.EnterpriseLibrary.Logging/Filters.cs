// Stand-in for Enterprise Library's log filters: an entry passes a PriorityFilter when its priority lies in [min, max].
namespace Microsoft.Practices.EnterpriseLibrary.Logging.Filters
{
	public interface ILogFilter
	{
		bool Filter( LogEntry log );
	}

	public class PriorityFilter : ILogFilter
	{
		public PriorityFilter( string name, int minimumPriority, int maximumPriority )
		{
			MinimumPriority = minimumPriority;
			MaximumPriority = maximumPriority;
		}

		public int MinimumPriority { get; private set; }
		public int MaximumPriority { get; private set; }

		public bool Filter( LogEntry log )
		{
			return log.Priority >= MinimumPriority && log.Priority <= MaximumPriority;
		}
	}
}
