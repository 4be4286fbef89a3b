/*
 * Collects bytes from a stream in a 1024-byte buffer and splits them into framed messages. A frame
 * is a 4-byte length, then a 4-byte action code, then UTF-8 text, and the length counts the code
 * plus the text. The caller writes received bytes at Data[StartIndex], up to RemainSize bytes,
 * then calls ReadMessage with the count. PackData builds frames in the same layout.
 */
using System;
using System.Linq;
using System.Text;

namespace HotFix_Project
{
    public class Message
    {
        private byte[] data = new byte[1024];
        private int startIndex = 0;
        public Message()
        {
            data = new byte[1024];
            startIndex = 0;
        }
        public byte[] Data { get => data; }
        public int StartIndex { get => startIndex; }
        //Startindex--缓冲区每次接收的数据的大小
        //剩余空间的大小
        public int RemainSize { get => data.Length - startIndex; }

        /// <summary>
        /// 解析消息
        /// </summary>
        /// <param name="newDataAmount">新接收的数据长度</param>
        /// <param name="processDataCallback">处理消息的回调</param>
        public void ReadMessage(int newDataAmount, Action<ActionCode, string> processDataCallback)
        {
            // Complete frames are handled in a loop. A partial tail stays at the front of the
            // buffer for the next read.
            startIndex += newDataAmount;
            while (true)
            {
                // Needs more than the 4-byte header before the length can be read.
                if (startIndex <= 4)
                    return;
                int count = BitConverter.ToInt32(data, 0);
                // A length below 4 cannot hold the action code, and one above 1020 cannot fit in
                // the buffer. In both cases every buffered byte is discarded.
                if (count < 4 || count > data.Length - 4)
                {
                    startIndex = 0;
                    return;
                }
                // The frame is incomplete, so it waits for more bytes.
                if ((startIndex - 4) < count)
                    break;
                ActionCode actionCode = (ActionCode)BitConverter.ToInt32(data, 4);
                // The text starts after the 8 header bytes and is count − 4 bytes long.
                string s = Encoding.UTF8.GetString(data, 8, count - 4);
                processDataCallback(actionCode, s);
                // Example: 30 bytes held with frame length 10 give a 14-byte frame. The remaining
                // 16 bytes move to index 0 and startIndex becomes 16.
                Array.Copy(data, count + 4, data, 0, startIndex - 4 - count);
                startIndex -= (count + 4);
            }
        }

        /// <summary>
        /// 封装消息
        /// </summary>
        /// <param name="actionCode">消息类型</param>
        /// <param name="data">数据</param>
        /// <returns></returns>
        public static byte[] PackData(ActionCode actionCode, string data)
        {
            // BitConverter uses the machine's byte order, so this matches ToInt32 in ReadMessage
            // only when both ends share that order.
            byte[] actionCodeBytes = BitConverter.GetBytes((int)actionCode);
            byte[] dataBytes = Encoding.UTF8.GetBytes(data);
            // The length field is 4 plus the UTF-8 byte count. For example, "hi" gives 6, so the
            // whole frame is 10 bytes.
            byte[] dataAmountBytes = BitConverter.GetBytes(actionCodeBytes.Length + dataBytes.Length);
            return dataAmountBytes.Concat(actionCodeBytes).ToArray().Concat(dataBytes).ToArray();
        }
    }
}
