using System;
using System.Text;

namespace Jalbevo
{
	/// <summary>
	/// This message carries no fields of its own. Only the header and the base data identify it.
	/// </summary>
	public class C2B_ShareScreenShot : ProtocolData
	{
		public C2B_ShareScreenShot()
		{
		}

		public C2B_ShareScreenShot( BinaryUnpacker unpacker )
		{
			Unpack( unpacker );
		}

		public C2B_ShareScreenShot( string p )
		{
			Parse( p );
		}

		////////////////////////////////////////////////////////////

		public override uint Header {
			get {
				// This header must be unique among the message types and must match the server's
				// value.
				return 4361916;
			}
		}

		public override void Pack(BinaryPacker packer)
		{
			base.Pack(packer);
		}

		public override void Unpack(BinaryUnpacker unpacker)
		{
			base.Unpack(unpacker);
		}

		public override void Append(StringBuilder builder)
		{
			builder.Append("{");
			base.Append(builder);
			
			builder.Append("}");
		}

		/// <summary>
		/// This still consumes the braces, so the next value in a longer string starts at the right
		/// place.
		/// </summary>
		public override void Parse(string p, ref int offset)
		{
			while (offset < p.Length && p[offset] != '{') ++offset;
			++offset;

			base.Parse(p, ref offset);

			while (offset < p.Length && p[offset] != '}') ++offset;
			++offset;
		}
	}

	public class B2C_ShareScreenShot : ProtocolData
	{
		/// <summary>
		/// This is initialised so that Append never meets a null coin on a new object. Unpack and
		/// Parse replace it with the object they read.
		/// </summary>
		public DB_COIN_DATA coin = new DB_COIN_DATA();
		public int add_coin;
		public DateTime share_screen_shot;
		public int total_screen_shot;
		public int quest_screen_shot;

		////////////////////////////////////////////////////////////

		public B2C_ShareScreenShot()
		{
		}

		public B2C_ShareScreenShot( BinaryUnpacker unpacker )
		{
			Unpack( unpacker );
		}

		public B2C_ShareScreenShot( string p )
		{
			Parse( p );
		}

		////////////////////////////////////////////////////////////

		public override uint Header {
			get {
				return 10573467;
			}
		}

		/// <summary>
		/// coin is written last, even though it is declared first. Unpack, Append and Parse must
		/// also keep it last.
		/// </summary>
		public override void Pack(BinaryPacker packer)
		{
			base.Pack(packer);

			packer.Write( add_coin );
			// DateTime goes through the packer's own overload, and Unpack reads it back with
			// ReadDateTime.
			packer.Write( share_screen_shot );
			packer.Write( total_screen_shot );
			packer.Write( quest_screen_shot );
			packer.Write( coin );
		}

		public override void Unpack(BinaryUnpacker unpacker)
		{
			base.Unpack(unpacker);

			add_coin = unpacker.ReadInt32();
			share_screen_shot = unpacker.ReadDateTime();
			total_screen_shot = unpacker.ReadInt32();
			quest_screen_shot = unpacker.ReadInt32();
			coin = unpacker.ReadProtocol<DB_COIN_DATA>();
		}

		public override void Append(StringBuilder builder)
		{
			builder.Append("{");
			base.Append(builder);

			builder.Append( add_coin );
			builder.Append(",");
			// This uses the current culture's default DateTime text. Parse reads it back with
			// DateTime.Parse, so both sides need compatible culture settings.
			builder.Append( share_screen_shot );
			builder.Append(",");
			builder.Append( total_screen_shot );
			builder.Append(",");
			builder.Append( quest_screen_shot );
			builder.Append(",");
			
			// The nested object writes its own braces, and a comma follows it like any other
			// value.
			coin.Append(builder);
			builder.Append(",");
			
			builder.Append("}");
		}

		public override void Parse(string p, ref int offset)
		{
			while (offset < p.Length && p[offset] != '{') ++offset;
			++offset;

			base.Parse(p, ref offset);

			if( offset < p.Length && p[offset] != '}' ) add_coin = Utility.Parse<int>( p, int.Parse, ref offset );
			if( offset < p.Length && p[offset] != '}' ) share_screen_shot = Utility.Parse<DateTime>( p, DateTime.Parse, ref offset );
			if( offset < p.Length && p[offset] != '}' ) total_screen_shot = Utility.Parse<int>( p, int.Parse, ref offset );
			if( offset < p.Length && p[offset] != '}' ) quest_screen_shot = Utility.Parse<int>( p, int.Parse, ref offset );
			// coin is replaced only when text remains before the closing brace. Otherwise the
			// existing object is kept.
			if( offset < p.Length && p[offset] != '}' ) coin = Utility.Parse<DB_COIN_DATA>( p, ref offset );

			while (offset < p.Length && p[offset] != '}') ++offset;
			++offset;
		}
	}
}
