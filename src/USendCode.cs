/// <summary>
/// The "get code" button of the UChainLogin scene (ULogin.SendCode starts its countdown).
/// </summary>
public class USendCode : SendCode
{
}
