using System.Xml.Serialization;

/// <summary>
/// Gift record stored as XML attributes, but LevelId as an element (XmlSerializer takes no nullable
/// attribute); LevelId is nullable so gifts not tied to a level leave it empty.
/// </summary>
[System.Serializable]
public class GiftData
{
    [XmlAttribute]
    public string GiftType;
    public int? LevelId;
    [XmlAttribute]
    public int Quantity;
}
