/// <summary>
/// Target type for JsonUtility when reading the payment-start reply; code stays empty when the JSON
/// has no code field.
/// </summary>
[System.Serializable]
public class GoodResponse
{
    public string code = string.Empty;
}
