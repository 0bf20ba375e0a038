/// <summary>
/// The halves of the field: Top and Bottom are each player's side; Center is the line between.
/// </summary>
public enum FieldAreas {
    Top,
    Bottom,
    Center
}
