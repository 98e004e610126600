/// <summary>
/// Holds one user's profile, token, points and spending figures in a lazily created shared instance
/// from GetInstance. Callers fill it through setters or public fields and read the numeric stats
/// back as strings.
/// </summary>
public class GCUserDetails
{
	public string userAvtar;
	public bool isLoggedIn;


	/// <summary>
	/// These default to zero, so their getters return "0" until a setter runs.
	/// </summary>
	int points;
	float minutesSpent;
	float dollarSpent;

	string firstName = string.Empty;
	string lastName = string.Empty;
	public string userMailId = string.Empty;
	public string gcToken = string.Empty;
	public string gcPoints = string.Empty;
	public string gcNewPoints = string.Empty;
	public System.Collections.Generic.Dictionary<string, string> inAppDetails = new System.Collections.Generic.Dictionary<string, string> ();
	public int score = 1000;

	public GCUserDetails ()
	{
	}
	
	private static GCUserDetails instance = null;
	
	public static GCUserDetails GetInstance ()
	{
		// Created on the first call; later calls return that same object.
		if (instance == null) {
			instance = new GCUserDetails ();
		}
		
		return instance;
	}
	
	void Update ()
	{
		
	}
	
	public void SetFirstName (string firstname)
	{
		firstName = firstname;
	}
	
	public string GetFirstName ()
	{
		return firstName;
	}

	/// <summary>
	/// The name the account signed in with.
	/// </summary>
	public string GetGCLoginName ()
	{
		// Reads the same field as GetFirstName, so SetFirstName decides this value.
		return firstName;
	}

	public void SetLastName (string lastname)
	{
		lastName = lastname;
	}
	
	public string GetLastName ()
	{
		return lastName;
	}
	
	public void SetEmail (string email)
	{
		userMailId = email;
	}

	public string GetPoints ()
	{
		return points.ToString ();
	}
	
	public void SetPoints (int pt)
	{
		points = pt;
	}

	public string GetMinutes ()
	{
		// Float formatting follows the current culture, so 2.5 may come back as "2,5".
		return minutesSpent.ToString ();
	}
	
	public void SetMinutes (float mts)
	{
		minutesSpent = mts;
	}

	public string GetDollars ()
	{
		return dollarSpent.ToString ();
	}
	
	public void SetDollars (float dlrs)
	{
		dollarSpent = dlrs;
	}
}
