namespace BestHTTP.Forms
{
    /// <summary>
    /// Defines what subclass of HTTPFormBase must be used to build the form.
    /// </summary>
    public enum HTTPFormUsage
    {
        /// <summary>
        /// The plugin will try to determine how to encode the fields of the form.
        /// 
        /// Here is the logic: 
        ///   - No field: Uses <see cref="UrlEncoded"/> if the <see cref="BestHTTP.HTTPRequest.MethodType"/>  is <see cref="HTTPMethods.Get"/>. Uses <see cref="Multipart"/> otherwise.
        ///   - One field, with a zero length string value: Uses <see cref="BinaryData"/>
        ///   - No field name and only one field: Uses <see cref="BinaryData"/>
        ///   - One field and only ASCII characters in the value: 
        ///     - Uses <see cref="UrlEncoded"/> if the <see cref="BestHTTP.HTTPRequest.MethodType"/>  is <see cref="HTTPMethods.Get"/>. Uses <see cref="Multipart"/> otherwise.
        ///   - One field and has non-ASCII characters: Uses <see cref="Multipart"/> otherwise.
        ///   - Two or more fields: Uses <see cref="Multipart"/> otherwise.
        /// </summary>
        Automatic,

        /// <summary>
        ///  Forces the plugin to use an <see cref="HTTPUrlEncodedForm"/> form subclass.
        /// </summary>
        UrlEncoded,

        /// <summary>
        /// Forces the plugin to use an <see cref="HTTPMultiPartForm"/> form subclass.
        /// </summary>
        Multipart,

        /// <summary>
        /// Forces the plugin to use an <see cref="HTTPRawJsonForm"/> form subclass.
        /// </summary>
        RawJSon,

        /// <summary>
        /// Forces the plugin to use an <see cref="HTTPUnityForm"/> form subclass.
        /// </summary>
        Unity
    }
}
