// Stand-in for the GSSdk ad SDK, which can't be had here: it shows no ad and prints the call.
public class GSSdk {
	public static readonly GSSdk Instance = new GSSdk();

	public void ShowSequence(int sequence) {
		System.Console.WriteLine("ad sequence " + sequence);
	}
}
