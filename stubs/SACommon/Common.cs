// Stand-in for the common base of the native store, game-services, cloud and notification
// plug-ins (namespaces SA.Common.Pattern and SA.Common.Models): the singleton accessor and the
// result type their events carry.
namespace SA.Common.Pattern
{
	public class Singleton<T> where T : new()
	{
		static T instance;

		public static T Instance
		{
			get
			{
				if (instance == null) instance = new T();
				return instance;
			}
		}
	}
}

namespace SA.Common.Models
{
	public class Error
	{
		public int Code;
		public string Message;

		public Error(int code, string message) { Code = code; Message = message; }
	}

	public class Result
	{
		public Error Error;
		public bool IsSucceeded { get { return Error == null; } }

		public Result() { }
		public Result(Error error) { Error = error; }
	}
}
