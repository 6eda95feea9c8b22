/// <summary>
/// Events that a tank sends to its CallBackFunction.
/// </summary>
public enum TK_EVENT
{
	OnHello,
	OnCollision,
	OnReadyToFire,
	OnOutOfGas,
	OnMoveDone,
	OnHit,
	OnOutOfAmmo,
	OnGetItem,
	OnDetectTank,
	OnDetectItem,
	OnBye
}
