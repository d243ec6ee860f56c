namespace dalmeTra.BlueMarbleM.Client
{
    /// <summary>
    /// 각종 이벤트 처리
    /// </summary>
    public sealed class CActionPvpEventAction : CActionBase
    {
        /// <summary>
        /// Has no constructor setup and no overrides, so it relies on CActionBase defaults.
        /// </summary>
        public CActionPvpEventAction() : base()
        {
        }
    }
}
