using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public static class ColorExtensions
{
	/// <summary>
	/// The NGUI colour tag of the colour, e.g. "[ff0000]" for red.
	/// </summary>
	public static string Hex( this Color color )
	{
		return "[" + Channel( color.r ) + Channel( color.g ) + Channel( color.b ) + "]";
	}



	private static string Channel( float value )
	{
		return Mathf.RoundToInt( Mathf.Clamp01( value ) * 255 ).ToString( "x2" );
	}
}



namespace Bratalin
{
	public static class EnumerableExtensions
	{
		/// <summary>
		/// One element of the sequence, picked at random.
		/// </summary>
		public static T Rand<T>( this IEnumerable<T> source )
		{
			T[] items	= source.ToArray();

			return items[ Random.Range( 0, items.Length ) ];
		}
	}
}
