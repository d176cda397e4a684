// Stand-in for the Facebook SDK's HttpMethod: the Graph request verbs.
namespace Facebook
{
	public enum HttpMethod
	{
		GET,
		POST
	}
}
