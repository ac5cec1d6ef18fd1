using System.Xml.Serialization;

/// <summary>
/// Gift record stored as XML attributes; LevelId is nullable so gifts not tied to a level omit it.
/// </summary>
[System.Serializable]
public class GiftData
{
    [XmlAttribute]
    public string GiftType;
    [XmlAttribute]
    public int? LevelId;
    [XmlAttribute]
    public int Quantity;
}
