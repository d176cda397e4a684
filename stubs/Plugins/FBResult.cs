// Stand-in for the Facebook SDK's FBResult: a Graph answer's text, or its error.
public class FBResult
{
	public string Error;
	public string Text;
}
