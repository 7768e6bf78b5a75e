/*
 * Carries the server's answer to a character purchase: a result value plus coin and character
 * data, converted to and from a binary stream and a brace-delimited text form. Pack and Unpack
 * must keep the same field order, and so must Append and Parse. Otherwise a receiver reads values
 * into the wrong fields.
 */
namespace Jalbevo
{
	///<summary> キャラクター購入 </summary>		
	public class B2C_BuyCharacter : ProtocolData
	{
		public DB_COIN_DATA coinData = new DB_COIN_DATA();		///< 所有してるコイン
		public DB_CHARACTER_DATA charData = new DB_CHARACTER_DATA();		///< 所有してるキャラクターデータ
		public uint result;		///< ResultCode
		
		public B2C_BuyCharacter(){}
		
		public B2C_BuyCharacter( BinaryUnpacker unpacker )
		{
			Unpack( unpacker );
		}
		
		public B2C_BuyCharacter( string p )
		{
			Parse( p );
		}
		
		public override uint Header { get{ return 3971881; } }

		/// <summary>
		/// The wire order is result, coinData, charData, which differs from the declaration order
		/// above, and Unpack reads in this same order.
		/// </summary>
		public override void Pack( BinaryPacker packer )
		{
			base.Pack( packer );
			packer.Write(this.result);
			packer.Write(this.coinData);
			packer.Write(this.charData);
		}

		public override void Unpack( BinaryUnpacker unpacker )
		{
			base.Unpack( unpacker );
			this.result = unpacker.ReadUInt32();
			this.coinData = unpacker.ReadProtocol<DB_COIN_DATA>();
			this.charData = unpacker.ReadProtocol<DB_CHARACTER_DATA>();
		}

		public override void Append( System.Text.StringBuilder builder )
		{
			builder.Append("{");
			base.Append( builder );
			builder.Append(this.result);
			builder.Append(",");
			this.coinData.Append(builder);
			builder.Append(",");
			this.charData.Append(builder);
			builder.Append(",");
			builder.Append("}");
		}
		
		/// <summary>
		/// Each field is read only while the next character is not '}', so a shorter text leaves
		/// later fields at their defaults. The closing skip and increment leave offset just past
		/// this object's '}'.
		/// </summary>
		public override void Parse( string p, ref int offset )
		{
			while( offset < p.Length && p[offset] != '{' ) ++offset;
			++offset;
			base.Parse( p, ref offset );
			if( offset < p.Length && p[ offset] != '}' ) this.result = Utility.Parse<uint>( p, uint.Parse, ref offset );
			if( offset < p.Length && p[ offset] != '}' ) this.coinData = Utility.Parse<DB_COIN_DATA>( p, ref offset );
			if( offset < p.Length && p[ offset] != '}' ) this.charData = Utility.Parse<DB_CHARACTER_DATA>( p, ref offset );
			while( offset < p.Length && p[ offset] != '}' ) ++offset;
			++offset;
		}
	}
}
