namespace dalmeTra.BlueMarbleM.Client.UI
{
    /// <summary>
    /// Mileage kinds, as the shop opens the mileage popup and the server takes them (milType):
    /// 1 top-up (charge), 2 cash use.
    /// </summary>
    public enum eMILEAGE
    {
        CHEARGE = 1,
        CASH = 2,
    }
}
