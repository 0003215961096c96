namespace ELBETO.AsureID.Template
{
	/// <summary>
	/// Which key field CardTemplate.CheckForKeyField created, if any.
	/// </summary>
	public enum CheckKeyFieldReturnType
	{
		NoKeyFieldCreated = 0,
		NativeKeyFieldCreated = 1,
		LiveLinkKeyFieldCreated = 2
	}
}
