/*
 * Sends a request with no fields of its own, so every format holds only the ProtocolData base
 * data; in text that is the base part wrapped in braces.
 */
namespace Jalbevo
{

	public class C2B_ShareScreenShot : ProtocolData
	{

		public C2B_ShareScreenShot() {}
		public C2B_ShareScreenShot(BinaryUnpacker unpacker)
		{
		    Unpack(unpacker);
		}
		public C2B_ShareScreenShot(string p)
		{
		    Parse(p);
		}

		public override uint Header
		{
		    get { return 0x428EBC; }
		}
		public override void Pack(BinaryPacker packer)
		{
			base.Pack(packer);
		}
		public override void Unpack(BinaryUnpacker unpacker)
		{
			base.Unpack(unpacker);
		}
		/// <summary>
		/// Writes "{", the base text and "}", with no trailing comma because no field follows.
		/// </summary>
		public override void Append(System.Text.StringBuilder builder)
		{
			builder.Append("{");
			base.Append(builder);
			builder.Append("}");
		}
		/// <summary>
		/// Finds '{', lets the base parse, then skips to and past '}' so a caller continues after
		/// this message.
		/// </summary>
		public override void Parse(string p, ref int offset)
		{
			for (; offset < p.Length; ++offset) {
				if (p[offset] == '{') {
					break;
				}
			}
			++offset;
			base.Parse(p, ref offset);
			for (; offset < p.Length; ++offset) {
				if (p[offset] == '}') {
					break;
				}
			}
			++offset;
		}
	}
}
