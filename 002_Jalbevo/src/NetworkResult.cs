namespace Jalbevo
{
    /// <summary>
    /// ネットワーク結果
    /// </summary>
    public class NetworkResult
    {
        /// <summary>
        /// Progress of one send, starting as Processing.
        /// </summary>
        public enum State
        {
            Processing, // 通信中
            Success,    // 送信完了
            Failed,     // エラーが発生
        }
        public State state = State.Processing;

        /// <summary>
        /// A coroutine step that lasts while the send is in progress.
        /// </summary>
        public System.Collections.IEnumerator WaitTime()
        {
            while (state == State.Processing)
                yield return null;
        }
    }
}
