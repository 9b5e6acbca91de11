/*
 * Checks single rules on their own: the parking conditions, how park damage feeds the round total,
 * the coroutine wrapper's callbacks, power-up timer renewal and the lowest score that can be
 * posted. Each fact sets state directly or through Run and asserts one outcome.
 */
using System.Collections;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// The rules, branches and error paths that the jobs rest on.
/// </summary>
public class RuleTests : GameTest
{
	/// <summary>
	/// Each row shifts the vehicle sideways, turns it relative to the target and gives it a speed.
	/// An offset of 0.5 with a 9 degree turn parks and 1.5 does not. A 175 degree turn parks but 90
	/// does not, and a speed of 1.5 fails.
	/// </summary>
	[Theory]
	[InlineData( 0.5f, 9, 0, true )]
	[InlineData( 1.5f, 0, 0, false )]
	[InlineData( 0, 175, 0, true )]
	[InlineData( 0, 90, 0, false )]
	[InlineData( 0, 0, 1.5f, false )]
	public void ParkingChecker_NeedsRangeOneOfTheAlignmentsAndStillness( float offset, float turn, float speed, bool parks )
	{
		StartRound();
		Transform target = ParkingChecker.I.ThisT;
		Vehicle.ThisT.position = target.position + new Vector3( offset, 0, 0 );
		Vehicle.ThisT.rotation = target.rotation * Quaternion.Euler( 0, turn, 0 );
		Vehicle.ThisR.velocity = new Vector3( speed, 0, 0 );
		Run( "wait 0" );
		Assert.Equal( parks ? 1 : 0, ScoreManager.I.ParkTimes );
	}

	[Fact]
	public void ScoreManager_LowerParkDamageNeverTakesDownTheRoundTotal()
	{
		StartRound();
		// Setting 50, then 20, then 30 gives 60: the total adds the first 50, nothing for the drop
		// to 20, and 10 for the climb back to 30.
		ScoreManager.I.CurrentParkDamage = 50;
		ScoreManager.I.CurrentParkDamage = 20;
		ScoreManager.I.CurrentParkDamage = 30;
		Assert.Equal( 60, ScoreManager.I.TotalRoundDamage );
	}

	[Fact]
	public void BetterCoroutine_StopTrueRunsTheStopCallbackStopFalseDoesNotAndTheEndRunsCompletion()
	{
		Start();
		int completed = 0, stopped = 0;
		BetterCoroutineAdvanced bc = null;
		// Stop(false) fires neither callback and Stop(true) fires only the stop callback. A
		// one-second run is still going at 0.9 seconds and then fires completion.
		BetterCoroutineManager.Begin( ref bc, Wait( 1 ), GameManager.I, () => completed++, () => stopped++, "test" );
		bc.Stop( false );
		Run( "wait 2" );
		Assert.Equal( 0, completed + stopped );
		BetterCoroutineManager.Begin( ref bc, Wait( 1 ), GameManager.I, () => completed++, () => stopped++, "test" );
		bc.Stop( true );
		Assert.Equal( 1, stopped );
		BetterCoroutineManager.Begin( ref bc, Wait( 1 ), GameManager.I, () => completed++, () => stopped++, "test" );
		Run( "wait 0.9" );
		Assert.True( BetterCoroutineManager.BcIsRunning( bc ) );
		Run( "wait 0.1" );
		Assert.False( BetterCoroutineManager.BcIsRunning( bc ) );
		Assert.Equal( 1, completed );
	}

	[Fact]
	public void PowerUp_PickedUpAgainRestartsItsTimer()
	{
		StartRound();
		// A second hit after 50 seconds restarts the timer, so the effect still holds at 100
		// seconds and is gone 11 seconds later.
		PowerUp invulnerable = new PuInvulnerable();
		invulnerable.OnHit();
		Run( "wait 50" );
		invulnerable.OnHit();
		Run( "wait 50" );
		Assert.True( PuInvulnerable.Invulnerable );
		Run( "wait 11" );
		Assert.False( PuInvulnerable.Invulnerable );
	}

	[Fact]
	public void Results_ATooLowScoreCannotBePosted()
	{
		StartRound();
		Run( "crash 11 100000000" );
		Run( Enumerable.Repeat( "park", 10 ).ToArray() );
		Assert.Equal( "Your score is too low to post... Sorry.", Label( "PPostRound/_statusLabel" ) );
		Assert.Null( GameObject.Find( "PPostRound/SubmitButton" ) );
	}

	private static IEnumerator Wait( float seconds )
	{
		yield return new WaitForSeconds( seconds );
	}
}
