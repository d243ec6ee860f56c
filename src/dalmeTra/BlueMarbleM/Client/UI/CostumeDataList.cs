namespace dalmeTra.BlueMarbleM.Client.UI
{
    public sealed class CostumeDataList
    {
        public bool IsHave;
        public int ActLimitTime;
        public int UseLimitTime;
        public CostumeDataInfo costumeListData;
        /// <summary>
        /// Stays null until a shop product is set.
        /// </summary>
        public Product ProductData;
        /// <summary>
        /// Starts at -1, not 0, until a wear grade is assigned.
        /// </summary>
        public int WearGrade = -1;

        public CostumeDataList()
        {
        }
    }
}
