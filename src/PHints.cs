/*
 * Shows short one-line remarks in _hintLabel for a few seconds. General remarks come on a random
 * 1–7 second timer while hints are on, and collision, parking and powerup remarks come when other
 * code calls the public ShowHint methods. Every request passes through ShowHint, which drops it
 * when hints are off or a remark is already on screen, and cancels the pending general timer. The
 * timer is started again by the ShowHints setter, and ShowHintGeneralAfterTime is also handed to
 * the hint coroutine's Begin call. Any #N# token in the chosen line is swapped for an entry of
 * _names.
 */
using Bratalin;
using UnityEngine;

public class PHints : GuiSingleton<PHints>
{
	/// <summary>
	/// Placeholder token inside hint strings. GetHint replaces every occurrence with one name, so a
	/// line that uses the token twice gets the same name both times.
	/// </summary>
	private const string		NAME_STRING = "#N#";

	/// <summary>
	/// Pending delay before the next general hint; it is stopped whenever an event hint starts or
	/// hints are turned off.
	/// </summary>
	private BetterCoroutine		_bcShowGeneralHintAfterTime;
	/// <summary>
	/// Running show-and-hide sequence for the current hint. While it runs, ShowHint ignores new
	/// requests rather than queueing them.
	/// </summary>
	private BetterCoroutineAdvanced	_bcShowHint;
	[SerializeField]
	private UILabel			_hintLabel;
	private bool			_showHints;
	private readonly string[]	_hintsCollision = {
		"Whoops.",
		"I shouldn’t have hit that.",
		"Tis but a scratch!",
		"I don’t like " + NAME_STRING + " anyway.",
		NAME_STRING + " totally deserved it.",
		"They drove into me!", "Who drives those anyway!?",
		"That’s gunna cost me.",
		"Oh thank god, it's only "+ NAME_STRING +"'s vehicle!",
		"I refuse to pay for what just happened.",
		"It's not even noticable.",
		"I very much need sleep.",
		"I think I might puke.",
		"Boop.",
		"I think I just ran over a deer. I'm calling it "+ NAME_STRING +".",
		"I think I just ran over a squirrel. RIP little dude.",
		"BADGER NOOOOO!",
		"Thanks Obama!",
		"That's going to leave a dent!",
		"Dented!",
		"Ahh, shucks!",
		"Did anybody see that?",
		"Umm.",
		"NOPE.",
		"Shhh!",
		"La la la OH!",
		"Never happened.",
		"DENIED!",
		"I'll blame my sister.",
		"Not mine!",
		"I'll blame "+ NAME_STRING +"!",
		"There goes my savings!",
		"OH there's going to be consequences.",
		"SUCK A DUCK!",
		"EAT A DUCK!",
		"SUCK A BALLOON!",
		"SON OF A... female dog.",
		"SO MANY DENTS!",
		"IM SUCH A DENT-IST! Geddit?",
		"It only hurts in like... five places.",
		"PAIN IN THE MEMBRANE!",
		"OWWIES.",
		"I might need to call an ambulance."
	};
	private readonly string[]	_hintsGeneral = {
		"Fun fun fun!",
		"I hate camping!",
		"I love camping!",
		"I don't mind camping!",
		"Bleh, camping!",
		"Oh look a tree!",
		"TREEEEEES!",
		"SO MANY TREES!",
		"GREEEEEENN!",
		"Leaf... leaf... leaf... BRANCH!",
		"Is that a deer?! Oh wait, no, it's a van.",
		"Is that a squirrel?!",
		"Is that a rabbit?!",
		"Is that a zombie?!",
		"Thanks for playing!",
		"Don't forget to rate the game!",
		"I probably shouldn’t hit things.",
		"I should avoid stuff.",
		"Don’t hit that! Please don’t hit that.",
		"Is that a tree or a person?",
		"There is a bush over there...",
		"I wonder if " + NAME_STRING + " would mind if I hit into their car.",
		"Burping is funny.",
		"This is totally illegal!",
		"I should NOT be doing this!",
		"I'm SUCH an idiot!",
		NAME_STRING + " was right, I shouldn't be driving.",
		"Why did everyone buy the exact same truck?",
		"My steering wheel is shiny.",
		"Best not go on the main road.",
		"WHERE ARE MY HANDS!?",
		"Why can I see my own wheels!?",
		"I'm INVISIBLE!",
		"GUIDE ME, FLOATING ARROW!",
		"The parking space is glowing green!",
		"Show me the way, parking cube thing!",
		"I need nachos!"
	};
	private readonly string[]	_hintsParked = {
		"Aww yeah!",
		"Boom!",
		"I… can’t believe I actually did that!",
		"Go me!",
		"Yay!",
		NAME_STRING + " was wrong, I can drive!",
		NAME_STRING + ", I told you I could!",
		"Suck on that, parking space!",
		"Woop!",
		"Like a glove!",
		"Somebody stop me!",
		"I should call "+ NAME_STRING +" and tell them I made it.",
		"Right in the shiny green box!",
		"Grab a napkin, you've just been served!",
		"Somebody call MENSA, because that was genius!",
		"Cool... whip."
	};
	private readonly string[]	_hintsPowerup = {
		"Where did that sound come from?",
		"Ooohh!",
		"Ahhh!",
		"I think that did something!",
		"FLOATING CUUUUBBBEE!",
		"I hit a cube ghost!",
		"POWER!",
		"I HAVE THE POWER!",
		"Bu-da-duh-da-duuuhhh",
		"Cool cool cool."
	};
	private readonly string[]	_names = {
		"Toby",
		"John",
		"Mira",
		"Harry",
		"Jerry",
		"Carol",
		"Dave",
		"Bob",
		"Eric",
		"Gabby",
		"Hannah",
		"David",
		"Felix",
		"Andy"
	};



	public bool ShowHints
	{
		get { return _showHints; }
		set
		{
			_showHints = value;

			// Turning hints on only arms the delayed general hint; no remark is shown at once.
			if( _showHints )
			{
				ShowHintGeneralAfterTime();
			}
			else
			{
				if( BetterCoroutineManager.BcIsRunning( _bcShowGeneralHintAfterTime ) ) _bcShowGeneralHintAfterTime.Stop( false );

				PT.FadePanelOut( 0.1f );
			}
		}
	}



	private void ShowHintGeneralAfterTime()
	{
		// Unity's integer Random.Range excludes the upper bound, so the wait is a whole number of
		// seconds from 1 to 7.
		BetterCoroutineManager.Begin( ref _bcShowGeneralHintAfterTime, CR_ShowGeneralHintAfterWhile( Random.Range( 1, 8 ) ), this, "Show Hint" );
	}



	public void ShowHintGeneral()
	{
		ShowHint( _hintsGeneral );
	}



	public void ShowHintCollision()
	{
		ShowHint( _hintsCollision );
	}



	public void ShowHintParked()
	{
		ShowHint( _hintsParked );
	}



	public void ShowHintPowerup()
	{
		ShowHint( _hintsPowerup );
	}



	//----------------------[ Private ]----------------------


	private void ShowHint( System.Collections.Generic.IEnumerable<string> hintList )
	{
		// A request that arrives while a remark is up is lost, not delayed. For example, two
		// collisions a second apart show only the first remark.
		if( !ShowHints || BetterCoroutineManager.BcIsRunning( _bcShowHint ) ) return;
		// Cancelling the timer keeps a general remark from firing while an event remark is on
		// screen.
		if( BetterCoroutineManager.BcIsRunning( _bcShowGeneralHintAfterTime ) ) _bcShowGeneralHintAfterTime.Stop( false );

		// ShowHintGeneralAfterTime is passed to Begin next to the coroutine. Apart from the
		// ShowHints setter, this is the only place in the class that can start the general timer
		// again.
		BetterCoroutineManager.Begin( ref _bcShowHint, CR_ShowHint( GetHint( hintList ) ), this, ShowHintGeneralAfterTime, null, "Show Hint" );
	}



	private System.Collections.IEnumerator CR_ShowGeneralHintAfterWhile( int seconds )
	{
		yield return new WaitForSeconds( seconds );

		// Goes through the same ShowHint gate, so it does nothing if hints were switched off or
		// another remark is up.
		ShowHintGeneral();
	}



	private System.Collections.IEnumerator CR_ShowHint( string hintText )
	{
		_hintLabel.text	   = hintText;
		PT.FadePanelIn( 0.2f );

		// The remark stays up for 3 seconds; with the 0.5 second tail, the coroutine runs about
		// 3.5 seconds in all.
		yield return new WaitForSeconds( 3 );

		PT.FadePanelOut( 0.2f );

		yield return new WaitForSeconds( 0.5f );
	}



	private string GetHint( System.Collections.Generic.IEnumerable<string> hints )
	{
		return hints.Rand().Replace( NAME_STRING, _names[ Random.Range( 0, _names.Length) ] );
	}
}
