namespace ELBETO.iDirector.Driver.iClassVolumeDriver
{
    /// <summary>
    /// Objects of a page that are not application-area blocks, given in the block digits of an
    /// <see cref="iClassObjIDBuilder"/> id (app area 0): the page's application tag.
    /// </summary>
    public enum iClassObjType
    {
        Tag = 800
    }
}
