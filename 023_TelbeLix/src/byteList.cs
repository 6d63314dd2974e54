using System;
using System.Collections;
using System.Text;
namespace TelbeLix {
    /// <summary>
    /// a class to maintain a list of bytes
    /// </summary>
    internal class byteList : System.Collections.CollectionBase {
        /// <summary>
        /// Copies the half-open range [b, e) of src, one byte at a time.
        /// </summary>
        public byteList( byteList src, int b, int e ) {
            for ( int i = b; i < e; i++ ) {
                byte[] bad = { src[i] }; this.Add( bad ); 
            }
        }

        public byteList( byteList src, int b ) : this( src, b, src.Count ) { }

        public byteList( params byte[] src ) { this.Add( src ); }

        public byteList( byte[] src, int b, int e ) {
            for ( int i = b; i < e; i++ ) {
                byte[] bad = { src[i] }; this.Add( bad );
            }
        }
        public byteList( byte[] src, int b ) : this( src, b, src.Length ) { }

        public byteList( string s ) {
            if ( s != null ) {
                foreach ( char c in s.ToCharArray() ) { 
                    // Only the low 8 bits of each char are kept.
                    byte[] bad = { ( byte )c }; this.Add( bad );
                }
            }
        }

        public byteList( byte b, int N ) {
            // Produces N copies of b; if N is zero or negative, the list stays empty.
            while( N-- > 0 ) { byte[] bad = { b }; this.Add( bad ); }
        }

        public byteList() { }
        public byteList( int capacity ) : base( capacity ) { }

        public byteList subList( int b, int e ) { return new byteList( this, b, e ); }
        /// <summary>
        /// subList without end index -> end of array
        /// </summary>
        /// <param name="b"></param>
        /// <returns></returns>
        public byteList subList( int b ) { return new byteList( this, b ); }

        public byte this[ int Index ] {
            get { return ( byte )this.List[ Index ]; }
            set { this.List[ Index ] = value; }
        }

        /// <summary>
        /// Returns the new Count, not the index of the last byte added.
        /// </summary>
        public int Add( params byte[] val ) {
            foreach ( byte x in val ) this.List.Add( x );
            return this.Count;
        }

        public int Add( ushort us ) {
            // Big-endian: the high byte goes first. The return value is the index of the low byte.
            this.List.Add( ( byte )( us >> 8 ) ); return this.List.Add( ( byte )( us ) );
        }

        public int Add( uint ui ) {
            // Big-endian: the most significant byte goes first. The return value is the index of
            // the last byte.
            this.List.Add( ( byte )( ui >> 24 ) );
            this.List.Add( ( byte )( ui >> 16 ) );
            this.List.Add( ( byte )( ui >> 8 ) );
            return this.List.Add( ( byte )( ui ) );
        }

        // these two add parts of bstrings to the end
        public int Add( byte[] bArray, int b, int e ) {
            // Appends bArray[b..e) and returns the index of the last byte added, or b itself when
            // the range is empty.
            int r = b;
            while ( b < e ) r = this.List.Add( bArray[ b++ ] );
            return r;
        }
        public int Add( byteList BL ) {
            int r = this.Count;
            // A null list adds nothing and returns the current Count.
            if ( BL != null ) { r = this.Add( BL.ToArray() ); }
            return r;
        }

        public int IndexOf( byte val ) { return this.List.IndexOf( val ); }

        public void Insert( int Index, byte val ) { this.List.Insert( Index, val ); }

        public void Remove( byte val ) { this.List.Remove( val ); }

        public bool Contains( byte val ) { return this.List.Contains( val ); }

        public byte[] ToArray() {
            byte[] a = new byte[ this.Count ]; List.CopyTo( a, 0 ); return a;
        }
        public byte[] ToArray( int b, int e ) {
            // If b is past e, the start is moved to e, so the result is an empty array rather than
            // an exception.
            if ( b > e ) b = e;
            byte[] a = new byte[ e - b ];
            for ( int i = b, j = 0; i < e; i++, j++ ) a[ j ] = this[ i ];
            return a;
        }
        public string ToHexString() { return this.ToHexString( " " ); }
        public string ToHexString( string sep ) {
            StringBuilder sb = new StringBuilder();
            foreach ( byte b in List ) { sb.AppendFormat( "{0:X2}{1}", b, sep ); }
            // The trailing separator is trimmed, for example bytes 0x01 and 0xAB give "01 AB".
            return sb.ToString().TrimEnd( sep.ToCharArray() );
        }
        public override string ToString() {
            StringBuilder sb = new StringBuilder( this.Count );
            // Each byte is mapped to the char with the same code (0 to 255), the reverse of the
            // string constructor.
            foreach ( byte b in this ) { sb.Append( ( char )b ); }
            return sb.ToString();
        }
    }
}
