// Stand-in for the analytics service (not the service).
namespace GameAnalyticsSDK;

public enum GAProgressionStatus {
	Start,
	Complete
}
