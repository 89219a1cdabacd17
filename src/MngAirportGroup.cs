/*
 * Gli aeroporti di un riquadro di 5 gradi, nel loro punto medio (MngMain.LoadAirportGroups).
 */
public class MngAirportGroup
    : World_Coordinate
{
    public string ID;
    public int Count;
}
