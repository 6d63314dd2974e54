/*
 * Decodes the data bytes of an MPRMsg into a lazy sequence of RFIDTag objects, one per
 * back-to-back record, each linked to a TagReadEvent holding the timestamp and antenna index. Each
 * record starts with a header byte whose low six bits, doubled, give the EPC length in list
 * elements and whose top two bits flag an absolute or relative RSSI field. Two reserved bytes and
 * then the EPC follow. The access variants add a status byte, a two-byte length and that many data
 * bytes, and the channel variants read the flagged RSSI field last.
 */
using System;
using System.Collections.Generic;
using TelbeLix;

namespace TelbeLix
{
	internal class MPRResponse
	{
		public static IEnumerable<RFIDTag> parseInventory(DateTime timestamp, Byte antennaIndex, MPRMsg msg)
		{
			TagReadEvent tagEvent = new TagReadEvent(timestamp, antennaIndex);

			// Nothing is parsed until the caller enumerates, because the method uses yield return.
			for (int i = 0; i < msg.DataBytes.Count; i++)
			{
				// Example: header 0x86 gives 6 × 2 = 12 EPC elements.
				int epcLenBits = (0x3F & msg.DataBytes[i]) * 2;

				/* reserved 2 bytes */
				Helpers.b2us(msg.DataBytes[++i], msg.DataBytes[++i]);

				i++;
				// Every tag from this call shares the one tagEvent created above.
				yield return new RFIDTag(msg.DataBytes.subList(i, i + epcLenBits)) { TagEvent = tagEvent };
				// Leaves i on the EPC's last element so the loop's i++ lands on the next header.
				i += epcLenBits - 1;
			}

		}
		public static IEnumerable<RFIDTag> parseInventory(DateTime timestamp, Byte antennaIndex, UInt16 channelNo, MPRMsg msg)
		{
			TagReadEvent tagEvent = new TagReadEvent(timestamp, antennaIndex);

			for (int i = 0; i < msg.DataBytes.Count; i++)
			{
				int epcLenBits = (0x3F & msg.DataBytes[i]) * 2;
				bool absRssiFlagIsPresent = (0x80 & msg.DataBytes[i]) == 0x80;
				bool relRssiFlagIsPresent = (0x40 & msg.DataBytes[i]) == 0x40;

				/* reserved 2 bytes */
				Helpers.b2us(msg.DataBytes[++i], msg.DataBytes[++i]);

				i++;
				RFIDTag tag = new RFIDTag(msg.DataBytes.subList(i, i + epcLenBits));
				i += epcLenBits - 1;

				// Arguments are read left to right, so an absolute RSSI takes the next two bytes
				// and a relative one takes four, as two Int16 values. Absolute wins if both bits
				// are set. With neither flag, the tag reuses the last event created, which may be
				// an earlier tag's RSSI event.
				tag.TagEvent = ((absRssiFlagIsPresent) ? (tagEvent = new TagReadEvent(timestamp, antennaIndex, channelNo, (UInt16)Helpers.b2us(msg.DataBytes[++i], msg.DataBytes[++i])))
									 : ((relRssiFlagIsPresent) ? (tagEvent = new TagReadEvent(timestamp, antennaIndex, channelNo, (Int16)Helpers.b2us(msg.DataBytes[++i], msg.DataBytes[++i]), (Int16)Helpers.b2us(msg.DataBytes[++i], msg.DataBytes[++i]))) : tagEvent));
				yield return tag;
			}
		}
		public static IEnumerable<RFIDTag> parseAccess(DateTime timestamp, Byte antennaIndex, MPRMsg msg)
		{
			TagReadEvent tagEvent = new TagReadEvent(timestamp, antennaIndex);

			for (int i = 0; i < msg.DataBytes.Count; i++)
			{
				int epcLenBits = (0x3F & msg.DataBytes[i]) * 2;
				/* reserved 2 bytes */
				Helpers.b2us(msg.DataBytes[++i], msg.DataBytes[++i]);

				// ++i runs before i + epcLenBits is computed, so the slice starts at the first EPC
				// element.
				RFIDTag tag = new RFIDTag(msg.DataBytes.subList(++i, i + epcLenBits));
				i += epcLenBits - 1;

				// A new event per tag keeps each tag's access status and data separate.
				tagEvent = new TagReadEvent(timestamp, antennaIndex);
				tagEvent.AccessStatus = (Gen2AccessStatus)msg.DataBytes[++i];
				ushort accessDataLenBytes = Helpers.b2us(msg.DataBytes[++i], msg.DataBytes[++i]);
				tagEvent.AccessData = msg.DataBytes.subList(++i, i + accessDataLenBytes);
				i += accessDataLenBytes - 1;

				tag.TagEvent = tagEvent;
				yield return tag;
			}
		}
		public static IEnumerable<RFIDTag> parseAccess(DateTime timestamp, Byte antennaIndex, UInt16 channelNo, MPRMsg msg)
		{
			TagReadEvent tagEvent = new TagReadEvent(timestamp, antennaIndex);

			for (int i = 0; i < msg.DataBytes.Count; i++)
			{
				int epcLenBits = (0x3F & msg.DataBytes[i]) * 2;
				bool absRssiFlagIsPresent = (0x80 & msg.DataBytes[i]) == 0x80;
				bool relRssiFlagIsPresent = (0x40 & msg.DataBytes[i]) == 0x40;

				/* reserved 2 bytes */
				Helpers.b2us(msg.DataBytes[++i], msg.DataBytes[++i]);

				RFIDTag tag = new RFIDTag(msg.DataBytes.subList(++i, i + epcLenBits));
				i += epcLenBits - 1;

				Gen2AccessStatus accessStatus = (Gen2AccessStatus)msg.DataBytes[++i];
				ushort accessDataLenBytes = Helpers.b2us(msg.DataBytes[++i], msg.DataBytes[++i]);
				var accessData = msg.DataBytes.subList(++i, i + accessDataLenBytes);
				i += accessDataLenBytes - 1;

				// Unlike the inventory variant, a tag with neither RSSI flag gets a new event
				// without channel or RSSI.
				tag.TagEvent = ((absRssiFlagIsPresent) ? (tagEvent = new TagReadEvent(timestamp, antennaIndex, channelNo, (UInt16)Helpers.b2us(msg.DataBytes[++i], msg.DataBytes[++i])))
									 : ((relRssiFlagIsPresent) ? (tagEvent = new TagReadEvent(timestamp, antennaIndex, channelNo, (Int16)Helpers.b2us(msg.DataBytes[++i], msg.DataBytes[++i]), (Int16)Helpers.b2us(msg.DataBytes[++i], msg.DataBytes[++i]))) : (tagEvent = new TagReadEvent(timestamp, antennaIndex))));
				tagEvent.AccessStatus = accessStatus;
				tagEvent.AccessData = accessData;
				yield return tag;
			}
		}
	}
}
