/// <summary>
/// Stato dell'aereo. INVOLO vale 0: Wheel e WheelSmoke leggono lo 0 come "in volo".
/// ATTERRAGGIO: in volo coi freni aerodinamici aperti. ATTERRATOBASE/ATTERRATOHANGAR: fermo in una zona d'aeroporto.
/// </summary>
public enum eAereoState
{
	INVOLO,
	ATERRA,
	ATTERRAGGIO,
	ATTERRATOBASE,
	ATTERRATOHANGAR,
	ESPLOSO
}
