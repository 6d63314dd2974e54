using System;

namespace TelbeLix {
	// used for selectors and tag filters
	internal struct TagFilter {
		/// <summary>
		/// Length counts bits, and Bits holds exactly BitsToBytes(Length) bytes.
		/// </summary>
		public byte Length; // in bits; could use MSb of each element in Bits for extra data
		public byte[] Bits;

		public TagFilter( byte length, string filter ) {
			this.Length = length;
			// The parsed bytes are zero-padded or cut to the byte count needed for Length bits.
			byteList Id = ParseID( filter );
			if ( BitsToBytes( this.Length ) > Id.Count ) {
				Id.Add( new byte[ BitsToBytes( this.Length ) - Id.Count ] );
			} else {
				while ( Id.Count > BitsToBytes( this.Length ) ) { Id.RemoveAt( Id.Count - 1 ); }
			}
			this.Bits = Id.ToArray();
			// Keeps only the top Length%8 bits of the last byte. For example, Length 12 gives two
			// bytes and 12%8 = 4, so 0xFF00 >> 4 = 0x0FF0, which casts to the mask 0xF0. A Length
			// that is a multiple of 8 skips the mask, and Length 0 leaves Bits empty.
			byte mask = ( byte )( 0xFF00 >> this.Length % 8 );
			if ( this.Length % 8 != 0 ) this.Bits[ this.Bits.Length - 1 ] &= mask;
		}
		/// <summary>
		/// Rounds up, for example 9 bits becomes 2 bytes.
		/// </summary>
		public static int BitsToBytes( int numBits ) { return ( numBits + 7 ) / 8; }

		public static byteList ParseID( string IDstring ) {
			byteList bl = new byteList();
			IDstring = IDstring.Trim().ToUpper();
			// The trailing space flushes a leftover single nibble as a byte, so "ABC" gives 0xAB,
			// 0x0C.
			IDstring += " ";
			byte threeNibbles = 0;
			bool secondNibble = false;
			for ( int i = 0; i < IDstring.Length; i++ ) {
				// empty space; completes a pending nibble as a byte
				if ( IDstring[ i ] == ' ' ) {
					if ( secondNibble ) {
						bl.Add( threeNibbles );
						threeNibbles = 0;
						secondNibble = false;
					}
					continue;
				}
				// digit encountered
				else if ( IDstring[ i ] >= '0' && IDstring[ i ] <= '9' ) {
					threeNibbles <<= 4;
					threeNibbles |= ( ( byte )( IDstring[ i ] - '0' ) );
					if ( secondNibble ) {
						bl.Add( threeNibbles );
						threeNibbles = 0;
					}
					secondNibble = !secondNibble;
					continue;
				} 
				// hex letter
				else if ( IDstring[ i ] >= 'A' && IDstring[ i ] <= 'F' ) {
					threeNibbles <<= 4;
					threeNibbles |= ( byte )( ( byte )( IDstring[ i ] - 'A' ) + 10 );
					if ( secondNibble ) {
						bl.Add( threeNibbles );
						threeNibbles = 0;
					}
					secondNibble = !secondNibble;
					continue;
				}
				// invalid character
				else
					return bl;
			}
			return bl;
		}
	}
}
