/*
 * Builds an SNMPv1 request message in BER encoding that asks about a single OID. Create first
 * encodes the OID's arcs into a byte list. It then writes the message into a fixed buffer: the
 * version, the community, a GetRequest or GetNextRequest PDU with request ID 1, and one variable
 * binding that holds the OID and a NULL. Every length field is derived from the community length
 * and the encoded OID length.
 */
using System;
using System.Collections.Generic;
using System.Text;

namespace ELVELIA
{
    public static class SNMPPacket
    {

        //sets up snmp packet
        //request type, snmp community, mib string
        public static Byte[] Create(string request, string community , string mibstring)
        {
            // The whole 1024-byte buffer is returned, so bytes past the message stay zero; the
            // message itself is 29 + community length + OID length bytes.
            Byte[] packet = new Byte[1024];
            List<byte> content = new List<byte>(1024);

            int len ;
            int idx = 0;
            int i = 0;

            int comLen = community.Length;
            string[] mibs = mibstring.Split('.');
            int mibLen = mibs.Length;

            int j = 0;
            int arc, index;

            index = 0;

            for (; index < mibLen; index++)
            {
                // Each arc must fit a 16-bit signed integer; a larger value, or an empty element
                // from a leading or doubled dot, makes Convert.ToInt16 throw.
                arc = Convert.ToInt16(mibs[index]);
                j = content.Count - index;
                // Splits the arc into base-128 groups, inserting each one ahead of the last so the
                // most significant group comes first. The high bit marks continuation. An arc of 0
                // still gets its one byte.
                do
                {
                    byte[] arcBytes = BitConverter.GetBytes(arc);
                    // The low byte keeps bit 7 when it is already set, so for 200 the bytes come
                    // out 0x81 then 0xC8, and the mask below turns 0xC8 into 0x48, giving 1 * 128
                    // + 72.
                    if (0 == (arcBytes[0] & 0x80))
                    {
                        arcBytes[0] |= 0x80;
                    }
                    content.Insert(index + j, arcBytes[0]);
                } while (0 != (arc >>= 7));

                content[content.Count - 1] = Convert.ToByte((content[content.Count - 1] & 0x7F));
            }

            // The encoded OID is the 0x2B byte for the first two arcs plus the bytes of the rest,
            // so arcs of 128 or more count with all their bytes in the length fields.
            mibLen = content.Count - 1;
            // len counts every byte of the message; the outer SEQUENCE length is len - 2, leaving
            // out its own tag and length bytes.
            len = 29 + comLen + mibLen;

            packet[idx++] = 48;
            packet[idx++] = Convert.ToByte(len - 2);

                      packet[idx++] = 2;
                         packet[idx++] = 1;
                         packet[idx++] = 0;

                         packet[idx++] = 4;
                         packet[idx++] = Convert.ToByte(comLen);

                           Byte[] commu = Encoding.ASCII.GetBytes(community);

                             for (i = 0; i < commu.Length; i++)
                             {
                                 packet[idx++] = commu[i];
                             }

                               // Tag 0xA0 is GetRequest; any request other than "get" sends 0xA1,
                               // GetNextRequest.
                               if (request == "get")
                               {
                                   packet[idx++] = 160;
                               }
                                 else
                                 {
                                     packet[idx++] = 161;
                                 }

                                  // PDU length is request ID (6) + error status (3) + error index
                                  // (3) + binding list header (2) + binding list (6 + OID length)
                                  // = 20 + OID length; each length is one byte, and Convert.ToByte
                                  // throws above 255.
                                  packet[idx++] = Convert.ToByte(20 + mibLen);
                                   packet[idx++] = 2;
                                   packet[idx++] = 4;
                                   packet[idx++] = 0;
                                   packet[idx++] = 0;
                                   packet[idx++] = 0;
                                   packet[idx++] = 1;
                                   packet[idx++] = 2;
                                   packet[idx++] = 1;
                                   packet[idx++] = 0;
                                   packet[idx++] = 2;
                                   packet[idx++] = 1;
                                   packet[idx++] = 0;

                                   packet[idx++] = 48;
                                   packet[idx++] = Convert.ToByte(6 + mibLen);
                                   packet[idx++] = 48;
                                   packet[idx++] = Convert.ToByte(4 + mibLen);

                                   packet[idx++] = 6;
                                   packet[idx++] = Convert.ToByte(mibLen);
                                   // 0x2B stands for the first two arcs 1.3 (40 * 1 + 3), and the
                                   // loop below skips their two bytes in content, so the OID must
                                   // start with 1.3.
                                   packet[idx++] = 0x2B;

                                   for (i = 2 ; i < content.Count; i++ )
                                   {
                                       packet[idx++] = content[i];
                                   }

                                   packet[idx++] = 5;
                                   packet[idx++] = 0;

            return packet;
        }

       

    }
}
