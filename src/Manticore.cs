/// <summary>
/// An enemy of the Manticore unit type, whose basic stats are set when Start runs.
/// </summary>
public class Manticore : Enemy {

	// Constructor
	public Manticore () {

	}

	void Start() {
		SetBasicStats (UnitTypes.Manticore, 50f, 30f, 1f, 3f, 50, 0.5f, 0.25f);
	}
}
