/*
 * Callback shape for reporting numeric progress on an identified item, answering with success.
 */
namespace GooglePlayGames
{
    using System;

    internal delegate void ReportProgress(
	string id,
	double progress,
	Action<bool> callback);
}
