/// <summary>
/// Represents the hazard type. 
/// </summary>
public enum HazardType{
	/// <summary>
	/// Implicit values run 0 to 3 in declaration order; reordering changes them.
	/// </summary>
	saw,
	electro,
	fire,
	outOfBounds
}
