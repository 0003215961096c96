/*
 * Data object tied to an OkDriver; it passes the driver, identifier and block index to
 * MiFareDataObj and then stores them again in the inherited fields.
 */
namespace ELBETO.iDirector.Driver.OkMiFareReader
{
    using MiFareReaderDriver;

    public class DrvObject : MiFareDataObj
    {
        public DrvObject(OkDriver parent, uint id, int iBlk) : base(parent, id, iBlk)
        {
            m_driver = parent;
            m_id = id;
            m_iBlock = iBlk;
        }
    }
}
