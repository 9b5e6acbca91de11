// Stand-in for the in-house ad server, answering the banner's web requests in process (there is no
// network here): a banner request gets "ok-vg-<click address>-vg-<image address>", the image
// address a blank placeholder image, and the click address with "&givelink=1" the link to open.
// Any other address gets no answer, so it fails as an unreachable one does.
using System;

public static class AdServer
{
	public static string Answer( string url )
	{
		Uri uri;
		if( !Uri.TryCreate( url, UriKind.Absolute, out uri ) ) return null;

		string site = uri.GetLeftPart( UriPartial.Authority );
		switch( uri.AbsolutePath )
		{
			case "/md.request.php":
				return "ok-vg-" + site + "/click.php?ad=1-vg-" + site + "/banner.png";
			case "/banner.png":
				return "";
			case "/click.php":
				return uri.Query.Contains( "givelink=1" ) ? site + "/ad.html" : null;
			default:
				return null;
		}
	}
}
