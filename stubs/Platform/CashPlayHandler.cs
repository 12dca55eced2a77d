// Stand-in for the cash-play tournament service's client, not the real service. The entry fee is
// unpaid, so StartSession starts no match, unless a test's own call to SetFeePaid paid it; then the
// match is handed to the game through CashPlayModeHandler. SubmitScore writes and keeps the score.
using System;
using System.Collections.Generic;

public class CashPlayHandler
{
	static CashPlayHandler sInstance;

	public readonly List<int> SubmittedScores = new List<int>();
	bool mbFeePaid;

	public static CashPlayHandler instance
	{
		get { return sInstance ?? (sInstance = new CashPlayHandler()); }
	}

	/// <summary>For tests only.</summary>
	public void SetFeePaid(bool pPaid)
	{
		mbFeePaid = pPaid;
	}

	public void StartSession()
	{
		if (!mbFeePaid)
		{
			Console.WriteLine("cashplay: entry fee unpaid, no match");
			return;
		}
		Console.WriteLine("cashplay: match started");
		CashPlayModeHandler._Instance.StartCashGame();
	}

	public void SubmitScore(int pScore)
	{
		SubmittedScores.Add(pScore);
		Console.WriteLine("cashplay: score submitted " + pScore);
	}
}
