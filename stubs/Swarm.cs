// Plain stand-in for the Swarm sign-in, store and leaderboard service: init signs in at once, the
// dashboard and leaderboards are printed, not shown, and the store is billing that answers unpaid
// (0) unless a test's own call has set answerPaid.
using System;

public static class Swarm {
	static bool loggedIn;
	public static void init(int appId, string appKey) { loggedIn = true; Console.WriteLine("swarm: signed in"); }
	public static bool isLoggedIn() { return loggedIn; }
	public static void logOut() { loggedIn = false; }
	public static void showDashboard() { Console.WriteLine("swarm: dashboard"); }
}

public static class SwarmLeaderboard {
	public static void showLeaderboard(int id) { Console.WriteLine("swarm: leaderboard " + id); }
	public static void submitScore(int id, float score) { Console.WriteLine("swarm: score " + score + " to leaderboard " + id); }
}

public static class SwarmStore {
	public static bool answerPaid;
	public static void purchaseItemListing(int id, Action<int> callback) {
		Console.WriteLine("swarm: purchase of item " + id + (answerPaid ? " paid" : " unpaid"));
		callback(answerPaid ? 1 : 0);
	}
}
