// none while a curve animation stands still
public enum CurveDirection
{
	forward,
	backward,
	none
}
