namespace BestHTTP.ServerSentEvents
{
    /// <summary>
    /// Called when the EventSource's state changes.
    /// </summary>
    public delegate void OnStateChangedDelegate(EventSource eventSource, States oldState, States newState);

    /// <summary>
    /// Called when the EventSource got an unhandled event.
    /// </summary>
    /// <param name="eventSource"></param>
    /// <param name="message"></param>
    public delegate void OnEventDelegate(EventSource eventSource, Message message);

    /// <summary>
    /// Called when the EventSource got a message.
    /// </summary>
    /// <param name="eventSource"></param>
    /// <param name="message"></param>
    public delegate void OnMessageDelegate(EventSource eventSource, Message message);

    /// <summary>
    /// Called when the EventSource encountered an error and no retry is requested.
    /// </summary>
    /// <param name="eventSource"></param>
    /// <param name="error"></param>
    public delegate void OnErrorDelegate(EventSource eventSource, string error);

    /// <summary>
    /// General event delegate.
    /// </summary>
    public delegate void OnGeneralEventDelegate(EventSource eventSource);

    /// <summary>
    /// Called before a retry try, and can be cancelled.
    /// </summary>
    public delegate bool OnRetryDelegate(EventSource eventSource);

    /// <summary>
    /// Possible states of the EventSource object.
    /// </summary>
    public enum States
    {
       /// <summary>
       /// Initial state. Will transition to Connecting when Open is called.
       /// </summary>
       Initial,
       
       /// <summary>
       /// Connection process to the server started.
       /// </summary>
       Connecting,
       
       /// <summary>
       /// Connected to the server and can process incoming messages.
       /// </summary>
       Open,

       /// <summary>
       /// Reconnecting to the server.
       /// </summary>
       Retrying,

       /// <summary>
       /// Closing down any active connection.
       /// </summary>
       Closing,

       /// <summary>
       /// Connection is closed.
       /// </summary>
       Closed
    }
}
