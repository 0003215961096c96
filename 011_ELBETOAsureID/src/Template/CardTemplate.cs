/*
 * Models a card template in memory and moves it to and from storage. The template holds cards,
 * their sides and panels of visual objects, plus a DataFieldManager with the fields and data
 * sources they bind to. Opening optionally decodes the bytes with KeyEncoder, then reads the XML
 * through ReadXml into fields, data sources and an AsTemplateDesign. FromTemplateDesign then
 * rebuilds Cards from that design, and fix-up steps run in a fixed order. Saving snapshots Cards
 * back into the design before writing XML, so m_design and Cards must be kept in step. Key-field
 * and system-field setup, validation, master/child binding and F-panel preview rendering also live
 * here.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Diagnostics;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;
using System.Data;
using System.IO;
using System.Drawing;
using System.Drawing.Drawing2D;
using ELBETO.AsureID.AppData;
using static ELBETO.AsureID.AppData.DA;
using ELBETO.AsureID.Printing;
using ELBETO.AsureID.Common;
using ELBETO.AsureID.Template.DataField;
using ELBETO.AsureID.Template.Objects;
using ELBETO.AsureID.CardData;
using ELBETO.AsureID.Data;
using ELBETO.AsureID.License;
using ELBETO.AsureID.Xml;

namespace ELBETO.AsureID.Template
{
    [Serializable]
    [XmlRoot(ElementName = "template", Namespace = "http://cardtemplates.example/schema")]
    public class CardTemplate : ITemplate, IXmlSerializable
    {
        /// <summary>
        /// Compared with the average of a pixel's red, green and blue in GetGrayscaleFPanelImage.
        /// Averages above 75 become an inverted blue tint, and averages at or below it become one
        /// fixed light blue.
        /// </summary>
        private const byte FPANEL_GRAYSCALE_PREVIEW_THRESHOLD = 75;
        
        
		/// <summary>
		/// The order matters. Wherever a column's DbType is mapped to a field type, the first entry
		/// whose supported DbTypes contain it wins. List, Signature and Number32 are not here, so a
		/// column matching only those gets no field in the data view constructor, and key-field
		/// creation falls back to Text.
		/// </summary>
		internal static DataFieldType[] SupportedDataFieldTypes = 
        {
            DataFieldType.Date,
            DataFieldType.Photo,
            DataFieldType.Number64,
            DataFieldType.Bool,
            DataFieldType.Text,
        };

        #region - private local variables

        /// <summary>
        /// Written to XML as data_view_name and read back from it. When it is not empty,
        /// CheckForKeyField adds foreign-key fields and Save links the stored record to the data
        /// view with this name.
        /// </summary>
        private string _dataViewName = String.Empty;
        /// <summary>
        /// Set by the data view constructor and by the property setter. WriteXml does not write it,
        /// so a reopened template has it false.
        /// </summary>
        private bool _isDataViewTemplate = false;

        /// <summary>
        /// Gets a fresh Guid on construction, is replaced by the root element's id attribute on
        /// read, and is written back as that attribute.
        /// </summary>
        private Guid m_id;
        /// <summary>
        /// Stored as the "name" element. The TableName setter normalizes it through
        /// Global.CreateValidDBName, while deserialization assigns the stored text as is.
        /// </summary>
        private string m_tableName = "";
        private string m_templateName = "";
        /// <summary>
        /// Zero means the template has no master. Save and UnBind only act on the master
        /// relationship when this is above zero.
        /// </summary>
        private long m_masterTemplateID = 0;
        /// <summary>
        /// Record IDs of child templates bound to this one as master. The list is written as
        /// child_template_id_list and filled in Save or emptied in UnBind on the master's side.
        /// </summary>
        private List<long> m_childTemplateIDList = new List<long>(0);
        /// <summary>
        /// Fields, data sources, key field and card database all hang off this manager, and almost
        /// every method below goes through it.
        /// </summary>
        private DataFieldManager m_fields;
        /// <summary>
        /// Starts as an empty design. It is replaced when the template_design element is read and
        /// again by SaveInternal just before serializing, so it only reflects Cards as of the last
        /// load or save.
        /// </summary>
        private AsTemplateDesign m_design = new AsTemplateDesign();
        /// <summary>
        /// Rebuilt wholesale by FromTemplateDesign on open. Most methods assume at least one card
        /// and use Cards[0] as the template's card.
        /// </summary>
        private ChangeReportingList<ICard> _cards = new ChangeReportingList<ICard>();

        #endregion - private local variables


        public string DataViewName
        {
            get { return _dataViewName; }
            set { _dataViewName = value; }
        }
        public bool IsDataViewTemplate
        {
            get { return _isDataViewTemplate; }
            set { _isDataViewTemplate = value; }
        }

        public IList<ICard> Cards
        {
            // Returns the live list, so callers adding or removing cards change the template
            // directly.
            get { return _cards; }
        }

        internal int NumLiveLinkDataSources
        {
			// Delegates to the manager; ValidateTemplate uses a count above one to require a
			// primary table.
			get { return DataFieldManager.NumLiveLinkDataSources; }
		}

        public DataSource.ImageFormat DefaultImageFormat
        {
            // Always JPG, and the setter discards whatever it is given.
            get { return DataSource.ImageFormat.JPG; }
            // set only needed because of interface
            set { }
        }


        #region - constructors

        /// <summary>
        /// Builds the template around a new DataFieldManager created with true.
        /// </summary>
        public CardTemplate() : this(new DataFieldManager(true))
        {
            
        }

        /// <summary>
        /// Creates an empty <code>CardTemplate</code> object.
        /// </summary>
        public CardTemplate(DataFieldManager dataFieldManager)
        {
            // Each new template gets its own Guid. The manager passed in is kept by reference, so
            // later changes through either side are shared.
            m_id = Guid.NewGuid();
            m_fields = dataFieldManager;
        }

        public CardTemplate(CardData.DataView dataView) : this(new DataFieldManager(true))
        {
            // Collects foreign-key column names from tables visited so far. Columns are matched
            // against it by name only, so any later column sharing that name also has its default
            // value cleared.
            List<string> foreignKeyColumnNames = new List<string>();

            _isDataViewTemplate = true;
            _dataViewName = dataView.DataViewName;
            DataSource primaryDataSource = new DataSource();
            string primaryTableName = string.Empty;

            // A data view template starts as one CR80, landscape, two-sided card. A single CYM
            // panel on each side gives later objects a panel to be added to.
            Cards.Add(new Card(this, CardSize.CR80, CardOrientation.Landscape, CardNumberOfSides.TwoSides));
            Cards[0].FrontSide.Panels.Add(new CardPanel(Cards[0].FrontSide, PanelType.CYM_PANEL));
            Cards[0].BackSide.Panels.Add(new CardPanel(Cards[0].BackSide, PanelType.CYM_PANEL));

            string errorText = string.Empty;
            foreach (CardData.DataView.DataViewTableInfo tableInfo in dataView.DataViewTables.Values)
            {
                // Each table's data source must be initialized and its table loaded before its
                // Tables and Columns lookups below can be used.
                tableInfo.DataSource.Initialize(out errorText);
                tableInfo.DataSource.InitializeTable(tableInfo.TableName);
                if (!string.IsNullOrEmpty(tableInfo.ForeignKeyDataViewTableName))
                {
                    // The link names the foreign table by its real table name, looked up through
                    // the data view entry that ForeignKeyDataViewTableName refers to.
                    tableInfo.DataSource.Tables[tableInfo.TableName].ForeignKeyTableName = dataView.DataViewTables[tableInfo.ForeignKeyDataViewTableName].TableName;
                    tableInfo.DataSource.Tables[tableInfo.TableName].ForeignKeyColumnName = tableInfo.ForeignKeyColumnName;
                    foreignKeyColumnNames.Add(tableInfo.ForeignKeyColumnName);
                }
                
                foreach (CardData.DataView.DataViewColumnInfo columnInfo in tableInfo.Columns)
                {
                    bool isPrimaryKeyColumn = false;
                    // Columns with no name in the view entry are skipped and get no field.
                    if (columnInfo.ColumnName != null)
                    {
                        DataSource.ColumnInfo column = tableInfo.DataSource.Tables[tableInfo.TableName].Columns[columnInfo.ColumnName];

                        // A column counts as the primary key only when its table is the data
                        // source's primary table and it is that table's key column. The last such
                        // match sets the source and table used for the Template Name field.
                        if (tableInfo.DataSource.PrimaryTableName == tableInfo.TableName && column.Name == tableInfo.DataSource.Tables[tableInfo.TableName].KeyColumnName)
                        {
                            isPrimaryKeyColumn = true;
                            primaryDataSource = tableInfo.DataSource;
                            primaryTableName = tableInfo.TableName;
                        }

                        // The first supported field type whose DbTypes include the column's type
                        // is used, and the break stops at that one. For example, a column whose
                        // type appears in both the Date and Text lists becomes a Date field,
                        // because Date comes first.
                        foreach (DataFieldType dataFieldType in SupportedDataFieldTypes)
                        {
                            List<System.Data.DbType> supportedDbTypes = GetSupportedDbTypesForFieldType(dataFieldType);
                            if (supportedDbTypes.Contains(column.DbType))
                            {
                                // The view's alias, when present, becomes the field name, while
                                // the real column name stays the database binding.
                                string fieldName = ((columnInfo.AliasName == null) ? column.Name : columnInfo.AliasName);
                                ITemplateField newTemplateField = DataFieldManager.CreateAndAddDataField(dataFieldType, fieldName, null, tableInfo.DataSource, tableInfo.TableName, column.Name, isPrimaryKeyColumn);

                                if (foreignKeyColumnNames.Contains(column.Name))
                                {
                                    // Foreign-key fields have no default, so a value has to come
                                    // from the linked record rather than a preset.
                                    newTemplateField.RawDefaultValue = null;
                                }

                                break;
                            }
                        }
                    }
                }
            }

            // Template Name... special field, it's a Text field but should also have a picklist based on dataView templates
            FieldText templateNameField = (FieldText)DataFieldManager.CreateAndAddDataField(DataFieldType.Text, "Template Name", null, primaryDataSource, primaryTableName, "#TEMPLATE#NAME#", false);
            // The picklist starts with an empty entry, then lists the names of stored templates
            // linked to this data view. If no primary key column was found, the field sits on a
            // fresh DataSource with an empty table name, bound to the "#TEMPLATE#NAME#"
            // pseudo-column.
            templateNameField.UsePicklist = true;
            templateNameField.Picklist = new List<string>();
            templateNameField.Picklist.Add(string.Empty);
            List<AppData.Template> templates = AppData.DA.Template.GetListByDataViewName(dataView.DataViewName);
            foreach (AppData.Template template in templates)
            {
                templateNameField.Picklist.Add(template.Name);
            }
        }

        #endregion

        #region - methods

        public void InitializeDataSources()
        {
            // Initialize all the datasources
            // Not sure if this is really necessary yet, but, may as well.  
            string errorMessage = string.Empty;
            // Each data source in the manager's list is initialized in place. The error text from
            // each call is not examined.
            foreach (DataSource dataSource in DataFieldManager.DataSourceList.Values)
            {
                dataSource.Initialize(out errorMessage);
            }

            // After deserialization each field may hold its own copy of a data source. Fields are
            // pointed back at the list's instance with the same DataSourceName; the first match
            // wins, and fields matching none keep what they had.
            if (this.DataFieldManager.DataSourceList.Count > 0)
            {
                // When we deserialized the fields, we created duplicate datasources because we don't want to 
                // have the serializer check for reference equality... It's alot easier just to recreate the
                // Datasource objects associated with the ITemplateFields
                foreach (ITemplateField field in this.DataFieldManager)
                {
                    foreach (DataSource ds in this.DataFieldManager.DataSourceList.Values)
                    {
                        if (field.DataSource.DataSourceName == ds.DataSourceName)
                        {
                            field.DataSource = ds;
                            break;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Upgrades compound text objects saved before version 1. Each child text object takes the
        /// compound's font height, style, name and text color as its own. The version is then set
        /// to 1, so the copy runs once per object and later edits to a child are kept.
        /// </summary>
        private void TemplateObjectVersionUpdates()
        {
            foreach (ICard card in Cards)
            {
                foreach (ICardSide cardSide in card.CardSides)
                {
                    foreach (ITemplateObject to in cardSide.TemplateObjects)
                    {
                        if (to is TemplateObjectCompoundField)
                        {
                            TemplateObjectCompoundField cf = to as TemplateObjectCompoundField;
                            if (cf.Version < 1)
                            {
                                foreach (TemplateObjectText txt in cf.CompoundFieldList)
                                {
                                    txt.FontHeight = cf.FontHeight;
                                    txt.FontStyle = cf.FontStyle;
                                    txt.FontName = cf.FontName;
                                    txt.FillColor = cf.TextColor;
                                }
                                cf.Version = 1;
                            }
                        }
                    }
                }
            }
        }

        internal static CardTemplate OpenInternal(Stream s, bool removeRecordID, bool openDataSourcesOnly, bool removeOrphanedDataFields)
        {
            Stream stream;
            // With the DisableEncryption setting on, the stream is handed on unchanged and must
            // already hold plain XML.
            if (AppData.DA.Config.GetBoolValue("DisableEncryption"))
            {
                stream = s;                
            }
            else
            {
                // The whole stream is read into one buffer sized from s.Length, so the stream must
                // report its length. KeyEncoder.Decode turns it into the XML that
                // OpenInternalStream parses.
                byte[] inBytes = new byte[s.Length];
                s.Read(inBytes, 0, Convert.ToInt32(s.Length));
                stream = new MemoryStream(KeyEncoder.Decode(inBytes));
            }            
            return OpenInternalStream(stream, removeRecordID, openDataSourcesOnly, removeOrphanedDataFields);
        }

        internal static CardTemplate OpenInternalStream(Stream s, bool removeRecordID, bool openDataSourcesOnly, bool removeOrphanedDataFields)
        {
            CardTemplate newCardTemplate;
            // Deserializing typeof(CardTemplate) goes through this class's IXmlSerializable
            // ReadXml, which calls DeserializeInternal with the design included.
            XmlSerializer xmlSerializer = new XmlSerializer(typeof(CardTemplate));
            try
            {
                if (openDataSourcesOnly == false)
                {
                    newCardTemplate = xmlSerializer.Deserialize(s) as CardTemplate;
                }
                else
                {
                    // In the data-sources-only path the reader is created by hand and stepped to
                    // the first node named "template", because DeserializeInternal expects to
                    // start on that element.
                    newCardTemplate = new CardTemplate();
                    // Whitespace between the elements is skipped, as the serializer's own reader
                    // does above; the data sources are read one element at a time.
                    System.Xml.XmlReader reader = System.Xml.XmlReader.Create(s, new System.Xml.XmlReaderSettings { IgnoreWhitespace = true });
                    while (reader.LocalName != "template")
                    {
                        if (reader.Read() == false)
                        {
                            break;
                        }
                    }
                    // Passing true stops reading at template_design. m_design therefore keeps the
                    // design created by the field initializer instead of the stored one.
                    newCardTemplate.DeserializeInternal(reader, true);
                }

                // A Record ID field stored with column name "PrintCount" is rebound to "RecordID",
                // the column that CreateNativeTableKeyField gives it.
                if (newCardTemplate.DataFieldManager["Record ID"] != null && 
                    newCardTemplate.DataFieldManager["Record ID"].DBName.Equals("PrintCount"))
                    newCardTemplate.DataFieldManager["Record ID"].DBName = "RecordID";
                
                // The stream passed in is disposed here. Callers that also wrap it in using
                // dispose it a second time, which Stream.Dispose accepts.
                s.Dispose();

                // A new record definition named after the table, with a fresh Guid, is attached to
                // the manager on every open.
                CardRecordDefinition cardRecordDefinition = new CardRecordDefinition(newCardTemplate.TableName, Guid.NewGuid());
                newCardTemplate.DataFieldManager.UseCardRecordDefinition(cardRecordDefinition, true, false);

                // Cards must be rebuilt from the design before orphan stripping, because
                // StipOutOrphanedDataFields looks for references in Cards[0].
                newCardTemplate.FromTemplateDesign();

                if ((openDataSourcesOnly == false) && (removeOrphanedDataFields == true))
                {
                    // Orphan removal needs the real design, so it is skipped when only data
                    // sources were read.
                    newCardTemplate.StipOutOrphanedDataFields();
                }

                // Runs after the field list is final, so each remaining field is relinked to the
                // shared data source instance.
                newCardTemplate.InitializeDataSources();

                // Version upgrades touch objects in Cards, so they must come after
                // FromTemplateDesign.
                newCardTemplate.TemplateObjectVersionUpdates();

                if (removeRecordID)
                {
                    newCardTemplate.DataFieldManager.RemoveRecordID();
                }

                // Runs last, so a Record ID restored or kept by the steps above is made the
                // internal sequence key.
                AddRecordIdToDesignIfExists(newCardTemplate);
                return newCardTemplate;
            }
            catch (Exception e)
            {
                throw e;
            }
        }

        static void AddRecordIdToDesignIfExists(CardTemplate cardTemplate)
        {
            // Returns early as soon as any text object in the stored design is bound to "Record
            // ID". In that case the key-field, internal and sequence settings below are left as
            // loaded.
            if (cardTemplate.DataFieldManager.ContainsFieldWithName("Record ID"))
            {
                // In many cases the "Record ID" field (automatically added to the template and made invisible) is not included in the 
                // saved XML design.
                foreach (AsCard card in cardTemplate.Design.Cards)
                {
                    foreach (AsPage page in card.Pages)
                    {
                        foreach (AsObjectLayer layer in page.Layers)
                        {
                            foreach (SerializableObject obj in layer.TemplateObjects)
                            {
                                TemplateObjectText txtObj = obj as TemplateObjectText;
                                if (txtObj != null && txtObj.FieldName.Equals("Record ID"))
                                    return;
                            }
                        }
                    }
                }

                // The text object is built with Visibility Never, so a Record ID binding exists
                // without anything showing on the card.
                TemplateObjectText recordIDStaticTxt = new TemplateObjectText(cardTemplate.DataFieldManager,
                    "Record ID", DataFieldType.Number64);
                recordIDStaticTxt.Visibility = FieldVisibility.Never;
                // Record ID becomes the key field and is marked internal. It is a sequence only
                // when the field is a FieldNum64; any other type keeps its setting.
                cardTemplate.DataFieldManager.KeyField = cardTemplate.DataFieldManager["Record ID"];
                cardTemplate.DataFieldManager["Record ID"].IsInternal = true;
                FieldNum64 recordIdField64 = cardTemplate.DataFieldManager["Record ID"] as FieldNum64;
                if (recordIdField64 != null)
                    recordIdField64.IsSequence = true;
            }
        }

        void StipOutOrphanedDataFields()
        {
            // ToArray takes a snapshot, since fields are removed from the manager inside this
            // loop.
            foreach (ITemplateField field in DataFieldManager.ToArray())
            {
                // Only user fields stored in the template's own data-entry source are candidates.
                // Internal fields and fields from other sources are kept even when no object shows
                // them.
                if (field.IsInternal == false && field.DataSource.IsDataEntryDataSource)
                {
                    bool gotRef = false;
                    // With no cards there is nothing to search, so the whole method returns and no
                    // field is removed.
                    if (Cards.Count == 0)
                        return;
                    foreach (ICardSide side in Cards[0].CardSides)
                    {
                        foreach (ITemplateObject tObj in side.TemplateObjects)
                        {
                            if (tObj is TemplateObjectCompoundField)
                            {
                                // A compound object counts as referencing a field when any of its
                                // child text objects is bound to that field's name.
                                foreach (ITemplateDataContainer dataContainer in (tObj as TemplateObjectCompoundField).CompoundFieldList)
                                {
                                    if (dataContainer.FieldName == field.Name)
                                    {
                                        gotRef = true;
                                        break;
                                    }
                                }
                            }
                            else if (tObj is ITemplateDataContainer)
                            {
                                if ((tObj as ITemplateDataContainer).FieldName == field.Name)
                                {
                                    gotRef = true;
                                    break;
                                }
                            }
                        }
                        if (gotRef)
                        {
                            break;
                        }
                    }

                    if (gotRef == false)
                    {
                        // The field is removed with respect to Cards[0] and the removal is logged
                        // as information, naming the field and the template.
                        DataFieldManager.RemoveField(field, Cards[0]);
                        Common.Logging.Instance.LogEvent(this, System.Diagnostics.TraceEventType.Information,
                            String.Format("Orphaned data field \"{0}\" removed from template \"{1}\".", field.Name, this.TemplateName));
                    }
                }
            }
        }

        internal void SaveInternal(Stream s)
        {
            // User removed all the fields from the template, go to remove template table in CardData.sdf
            if (this.DataFieldManager.Count == 0 ||
                (this.DataFieldManager.Count == 1 && this.DataFieldManager.FieldExists("Record ID")))
            {
                if (this.DataFieldManager.CardDatabase == null)
                    this.DataFieldManager.CardDatabase = new CardDatabase(TableName, this.DataFieldManager);
                if (this.DataFieldManager.CardDatabase.CardRecordTableExits())
                    this.DataFieldManager.CardDatabase.RemoveCardRecordTable();
            }
            if (this.DataFieldManager.KeyField != null)
            {
                // When the key field comes from a PelveRo source, Photo is bound to the "#PHOTO#"
                // column on the key field's table and source. GEPP below does the same, and also
                // binds Signature to "#SIGNATURE#".
                if (this.DataFieldManager.KeyField.DataSource.ProviderType == DataSource.ProviderTypeEnum.PelveRo)
                {
                    // Making sure these take on the correct keycolumn names...
                    if (this.DataFieldManager.FieldExists("Photo"))
                    {
                        this.DataFieldManager["Photo"].DBName = "#PHOTO#";
                        this.DataFieldManager["Photo"].TableName = this.DataFieldManager.KeyField.TableName;
                        this.DataFieldManager["Photo"].DataSource = this.DataFieldManager.KeyField.DataSource;
                    }
                }
                if (this.DataFieldManager.KeyField.DataSource.ProviderType == DataSource.ProviderTypeEnum.GEPP)
                {
                    // Making sure these take on the correct keycolumn names...
                    if (this.DataFieldManager.FieldExists("Photo"))
                    {
                        this.DataFieldManager["Photo"].DBName = "#PHOTO#";
                        this.DataFieldManager["Photo"].TableName = this.DataFieldManager.KeyField.TableName;
                        this.DataFieldManager["Photo"].DataSource = this.DataFieldManager.KeyField.DataSource;
                    }
                    if (this.DataFieldManager.FieldExists("Signature"))
                    {
                        this.DataFieldManager["Signature"].DBName = "#SIGNATURE#";
                        this.DataFieldManager["Signature"].TableName = this.DataFieldManager.KeyField.TableName;
                        this.DataFieldManager["Signature"].DataSource = this.DataFieldManager.KeyField.DataSource;
                    }
                }
            }

            // Unused sources are dropped before the design is built and written, so they do not
            // reach the saved XML.
            RemoveUnusedLiveLinkDataSources();
            // The design is rebuilt from Cards here, since WriteXml writes m_design and not Cards.
            m_design = CardTemplateToTemplateDesign(this);

            try
            {
                XmlSerializer xmlSerializer = new XmlSerializer(typeof(CardTemplate));
                // The serializer calls this class's WriteXml, producing plain XML. Encoding, when
                // enabled, is left to the caller.
                xmlSerializer.Serialize(s, this);
            }
            catch (Exception e)
            {
                throw e;
            }
        }

        /// <summary>
        /// The intent of this function is to catch where some legacy providers might have an allowable
        /// column name where the new leadimage provider has one that's not allowed, so we can log an
        /// exception and the designer can put an error message
        /// </summary>
        void ConductRudimentaryColumnSyntaxChecking()
        {
            // Each field name is compared, upper-cased, with each column name the native provider
            // disallows. The first match throws an exception whose message names the provider and
            // the field. With no CardDatabase or provider the check passes.
            foreach (ITemplateField field in DataFieldManager)
            {
                Data.Providers.BaseProvider prov = null;
                if (CardDatabase != null)
                {
                    prov = (Data.Providers.BaseProvider)CardDatabase.NativeDataSource.DataProvider;
                }

                if (prov != null)
                if (prov.DisallowedColumnNames != null)
                {
                    foreach (string colName in prov.DisallowedColumnNames)
                    {
                        if (field.Name.ToUpper() == colName.ToUpper())
                        {
                            throw new Template.TemplateColumnSyntaxIncorrectForProvider(
                                string.Format(Core.Properties.Resources.TemplateColumnSyntaxIncorrectForProvider,
                                CardDatabase.NativeDataSource.ProviderInfo.DisplayName, field.Name));
                        }
                    }
                }
            }
        }

        public static CardTemplate Open(string templateName, bool removeRecordID, bool openDataSourcesOnly, out string errorMsg, bool isItfromSDK)
        {
            // Goes through the user access check, and orphaned fields are never removed on this
            // path.
            return CheckUserhasRightAndOpenTemplate(templateName, removeRecordID, openDataSourcesOnly, false, out errorMsg, isItfromSDK);
        }
        public static CardTemplate Open(string templateName, bool removeRecordID, bool openDataSourcesOnly, bool removeOrphanedDataFields, out string errorMsg)
        {
            errorMsg = String.Empty;
            CardTemplate cardTemplate = null;

            // An existing file path is read as an exported template. Any other string is treated
            // as the name of a stored template, whose Design bytes go through OpenInternal.
            if (File.Exists(templateName))
            {               
                using (FileStream fs = File.Open(templateName, FileMode.Open, FileAccess.Read, FileShare.Read))
                {
                    // File opens go through Import, which passes false for orphan removal whatever
                    // was requested.
                    cardTemplate = CardTemplate.Import(fs, removeRecordID, openDataSourcesOnly);
                }
            }
            else
            {
                AppData.DA.Database.Open();
                AppData.Template t = AppData.DA.Template.GetByName(templateName);

                using (MemoryStream ms = new MemoryStream(t.Design))
                {
                    cardTemplate = OpenInternal(ms, removeRecordID, openDataSourcesOnly, removeOrphanedDataFields);
                }
            }
            foreach (CardTemplate.Card card in cardTemplate.Cards)
            {
                // iDirector technology objects with an empty Version are collected first and
                // removed afterwards, because a List cannot change while being enumerated.
                // errorMsg then carries the unsupported-format text, so the template still opens
                // without them.
                List<ITemplateTechnology> removeIDirStuff = new List<ITemplateTechnology>();
                foreach (ITemplateTechnology t in card.TechnologyObjects)
                {
                    if (t is ITemplateIDirectorTechnology)
                    {
                        if (string.IsNullOrEmpty((t as ITemplateIDirectorTechnology).Version))
                        {
                            removeIDirStuff.Add(t);
                            errorMsg = string.Format("{0}\n\n{1}", Core.Properties.Resources.iDirectorOldFileFormatNotSupported, Core.Properties.Resources.iDirectorOldFileFormatNotSupported2);
                        }
                    }
                }
                foreach (ITemplateTechnology t in removeIDirStuff)
                {
                    card.TechnologyObjects.Remove(t);
                }
            }

            return cardTemplate;
        }

        internal static CardTemplate CheckUserhasRightAndOpenTemplate(string templateName, bool removeRecordID, bool openDataSourcesOnly, bool removeOrphanedDataFields, out string errorMsg, bool isItFromSDK)
        {
            errorMsg = String.Empty;
            CardTemplate cardTemplate = null;

            // SDK callers skip the access check. Both branches pass false for orphan removal, not
            // the parameter value.
            if (isItFromSDK)
            {
                return Open(templateName, removeRecordID, openDataSourcesOnly, false, out errorMsg);
            }
            else
            {
                if (DoesUserHasAccessToTemplate(templateName))
                {
                    return Open(templateName, removeRecordID, openDataSourcesOnly, false, out errorMsg);
                }
                else
                {
                    // On denial the method returns null and names the current user and template in
                    // errorMsg, so callers have to check for null.
                    errorMsg = string.Format("User {0} doesn't have access to {1} Template. ", Global.CurrentUserID, templateName);
                    return cardTemplate;
                }
            }
        }
        internal static Boolean DoesUserHasAccessToTemplate(string templateName)
        {
            AppData.User user = AppData.DA.User.Get(Global.CurrentUserID);
            bool hasAccess = false;

            // No user record, or a user with no group, gets access to every template.
            if (user == null || string.IsNullOrEmpty(user.GroupID))
            {
                hasAccess = true; //Admin module is set to off
            }
            else if (!string.IsNullOrEmpty(user.GroupID))
            {
                AppData.User userGroup = AppData.DA.Group.Get(user.GroupID);
                if (userGroup != null)
                {
                    // The group's TemplateID is a comma-separated list of template IDs. Each entry
                    // is trimmed and compared as a string with the named template's ID, so "218,
                    // 219" grants template 219 because " 219" trims to "219". The ID lookup runs
                    // once per entry.
                    string[] templates = userGroup.TemplateID.Split(new char[] { ',' }); // {"218", "219", "220"}
                    foreach (string id in templates)
                    {
                        if (id.Trim() == AppData.DA.Template.GetIDByName(templateName).ToString())
                        {
                            hasAccess = true;
                        }
                    }
                }
            }

            return hasAccess;
        }

        public static CardTemplate Open(string templateName, bool removeRecordID, out string errorMsg)
        {
            // Passes false for both openDataSourcesOnly and isItfromSDK, so the access check
            // applies.
            return Open(templateName, removeRecordID, false, out errorMsg, false);
        }

        public static CardTemplate Open(string templateName)
        {
            string errorMsg;
            // Plain open by name, with the access check applied.
            return Open(templateName, false, false, out errorMsg, false);
        }
        public static CardTemplate Open(string templateName, bool isItFromSDK)
        {
            string errorMsg;
            return Open(templateName, false, false, out errorMsg, isItFromSDK);
        }

        public static CardTemplate Open(byte[] templateData)
        {
            // Opens with default flags: Record ID kept, full design read, no orphan removal.
            return Open(templateData, false, false, false);
        }

        /// <summary>
        /// Opens a template from encoded byte array.
        /// </summary>
        /// <param name="templateData">The template data to open.</param>
        /// <param name="removeRecordID"></param>
        /// <param name="openDataSourcesOnly"></param>
        /// <param name="removeOrphanedDataFields"></param>
        /// <returns>An instance of <code>CardTemplate</code>.</returns>
        public static CardTemplate Open(byte[] templateData, bool removeRecordID, bool openDataSourcesOnly, bool removeOrphanedDataFields)
        {
            Stream stream;
            // The bytes are already in memory, so they are wrapped or decoded directly without
            // reading a stream's length.
            if (AppData.DA.Config.GetBoolValue("DisableEncryption"))
            {
                stream = new MemoryStream(templateData);
            }
            else
            {
                stream = new MemoryStream(KeyEncoder.Decode(templateData));
            }

            return OpenInternalStream(stream, removeRecordID, openDataSourcesOnly, removeOrphanedDataFields);
        }

        /// <summary>
        /// Save into DA objs and embed encoded byte stream template design file.
        /// </summary>
        public void Save()
        {
            // Steps run in order: column name check, serialize, encode, fill the template record,
            // add or update, then update the master's child references.
            try
            {
                // Runs first, so a disallowed field name throws before the database is touched.
                ConductRudimentaryColumnSyntaxChecking();
                // Serialize to MemoryStream
                using (MemoryStream ms = new MemoryStream())
                {
                    AppData.DA.Database.Open();

                    bool isUpdate = false;
                    // Whether a record with this name already exists decides below between an
                    // update and an add.
                    AppData.Template appDataTemplate = AppData.DA.Template.GetByName(TemplateName);

                    SaveInternal(ms);

                    KeyEncoder.Encode(ms.ToArray());
                    
                    // appDataTemplate already existed so this is an update
                    if (appDataTemplate != null)
                    {
                        isUpdate = true;
                    }
                    // didn't exist, this is an add
                    else
                    {
                        appDataTemplate = new AppData.Template();
                        appDataTemplate.CreateDateTime = DateTime.Now;
                    }

                    // The first card supplies the sides, size, orientation and technology stored
                    // on the record, so Save needs at least one card.
                    ICard card = Cards[0];
                    if (AppData.DA.Config.GetBoolValue("DisableEncryption"))
                        appDataTemplate.Design = ms.ToArray();
                    else
                        appDataTemplate.Design = KeyEncoder.Encode(ms.ToArray());
                    // The data view link is set only when a data view with that name is found;
                    // otherwise DataViewID stays as it was on the record.
                    if (DataViewName != string.Empty)
                    {
                        AppData.DataView dataView = AppData.DA.DataView.GetByName(DataViewName);
                        if (dataView != null)
                            appDataTemplate.DataViewID = dataView.DataViewID;
                    }
                    appDataTemplate.Name = TemplateName;
                    appDataTemplate.CardSide = card.CardNumberOfSides;
                    appDataTemplate.CardSize = card.CardSize;
                    appDataTemplate.CardOrientation = card.Orientation;
                    appDataTemplate.ModifyDateTime = DateTime.Now;
                    // Technology flags are rebuilt from scratch. For example, a card whose back
                    // side holds a magstripe and which carries one smart-card technology object
                    // ends with Magstripe ORed with that object's TechType.
                    appDataTemplate.CardTechnology = TechnologyType.None;
                    if (card.HasMagstripe)
                    {
                        appDataTemplate.CardTechnology |= TechnologyType.Magstripe;
                    }

                    foreach (ITemplateTechnology t in card.TechnologyObjects)
                    {
                        appDataTemplate.CardTechnology |= t.TechType;
                    }

                    if (isUpdate)
                    {
                        AppData.DA.Template.Update(appDataTemplate);
                    }
                    else
                    {
                        // ok there is the possibility that the user has done a Clear Template action
                        // or May have opened a Datasource
                        // and then closed the template without saving
                        // then pushed the save button
                        // in this situation we would now have a template in the db entry with no template data table
                        // so lets double check here.
                        if (this.DataFieldManager.CardDatabase == null)
                            this.DataFieldManager.CardDatabase = new CardDatabase(TableName, this.DataFieldManager);
                        if (this.DataFieldManager.CardDatabase.CardRecordTableExits())
                            this.DataFieldManager.CardDatabase.RemoveCardRecordTable();


                        AppData.DA.Template.Add(appDataTemplate);
                    }
                    // Keeps the master in step: it opens the master, lists this template's ID as a
                    // child, and sets MasterBind on master fields that are on the data-entry
                    // source and have a same-named ChildBind field here. It then saves the master.
                    if (MasterTemplateID > 0)
                    {
                        if (AppData.DA.Template.Find(MasterTemplateID))
                        {
                            string errorMsg;
                            AppData.Template masterTemplate = AppData.DA.Template.Get(MasterTemplateID);
                            // The master opens through the access check. When that returns null,
                            // the error is logged and Save returns; this template's record has
                            // already been written.
                            CardTemplate m = Open(masterTemplate.Name, false, out errorMsg);
                            if (m == null)
                            {
                                Common.Logging.Instance.LogEvent(this, System.Diagnostics.TraceEventType.Error, errorMsg);
                                return;
                            }
                            if (m != null && m.ChildTemplateIDList.Contains(appDataTemplate.TemplateID) == false)
                            {
                                m.ChildTemplateIDList.Add(appDataTemplate.TemplateID);
                            }

                            foreach (Template.DataField.ITemplateField df in m.DataFieldManager)
                            {
                                if (df.DataSource.IsDataEntryDataSource && DataFieldManager.FieldExists(df.Name) &&
                                    DataFieldManager[df.Name].ChildBind == true)
                                {
                                    df.MasterBind = true;
                                }
                            }
                            try
                            {
                                // Saving the master runs this whole method again for the master.
                                // Failures there are logged and do not undo this template's save.
                                m.Save();
                                if (errorMsg.Length > 0)
                                {
                                    // log the error anyway
                                    Common.Logging.Instance.LogEvent(this, System.Diagnostics.TraceEventType.Error, errorMsg);
                                }
                            }
                            catch (Exception eInner)
                            {
                                Common.Logging.Instance.LogEvent(this, System.Diagnostics.TraceEventType.Error, "Error saving master template child references.");
                                Common.Logging.Instance.LogException(this, System.Diagnostics.TraceEventType.Error, eInner);
                            }
                        }
                        else
                        {
                            // The master record no longer exists, so the link is cleared. The
                            // template has already been written, so the cleared value is only
                            // stored by a later save.
                            MasterTemplateID = 0;
                        }
                    }
                }
            }
            catch (Exception e)
            {
                throw e;
            }
        }

        public bool Rename(string newTemplateName)
        {
            // Renaming to the current name reports false and changes nothing.
            if (newTemplateName == this.TemplateName)
                return false;

            // Throws when a stored template already has the new name, so the rename cannot
            // overwrite another record.
            if (TemplateNameExists(newTemplateName))
                throw new Exception("Template name already exists");

            if (!AppData.DA.Database.IsOpen)
                AppData.DA.Database.Open();

            AppData.Template appDataTemplate = AppData.DA.Template.GetByName(this.TemplateName);
            
            // Need to get the ID before we delete...
            if (AppData.DA.Template.Delete(appDataTemplate.TemplateID))
            {
                appDataTemplate.Name = newTemplateName;
                AppData.DA.Template.Add(appDataTemplate);
                this.TemplateName = newTemplateName;
                Save();
                return true;
            }
            else
                return false;
        }

        /// <summary>
        /// Imports a template from a stream.
        /// </summary>
        /// <param name="s">An import stream.</param>
        /// <param name="removeRecordID"></param>
        /// <param name="openDataSourcesOnly"></param>
        /// <returns>An instance of <code>CardTemplate</code>.</returns>
        public static CardTemplate Import(Stream s, bool removeRecordID, bool openDataSourcesOnly)
        {
            // Orphaned fields are never removed on import.
            return OpenInternal(s, removeRecordID, openDataSourcesOnly, false);
        }

        public static CardTemplate Import(byte[] data)
        {
            using (MemoryStream ms = new MemoryStream(data))
            {
                // Decodes the bytes unless DisableEncryption is set, using default flags.
                return OpenInternal(ms, false, false, false);
            }
        }

        /// <summary>
        /// Exports a template to a path.
        /// </summary>
        public void Export()
        {
            MemoryStream ms = new MemoryStream();
            SaveInternal(ms);

            // The file is named after TemplateName, so it lands relative to the current directory
            // and replaces any existing file with that name.
            using (FileStream fStream = new FileStream(TemplateName, FileMode.Create))
            {
                Export(fStream);
            }

        }
        /// <summary>
        /// Exports a template to a stream.
        /// </summary>
        /// <param name="s">An export stream.</param>
        public void Export(Stream s)
        {
            using (MemoryStream ms = new MemoryStream())
            {
                // Writes the same bytes as ToByteArray: plain XML when DisableEncryption is set,
                // KeyEncoder output otherwise. The target stream is not closed here.
                SaveInternal(ms);
                if (AppData.DA.Config.GetBoolValue("DisableEncryption"))
                {
                    byte[] file = ms.ToArray();
                    s.Write(file, 0, file.Length);
                }
                else
                {
                    byte[] file = KeyEncoder.Encode(ms.ToArray());
                    s.Write(file, 0, file.Length);
                }
            }
        }

        /// <summary>
        /// Converts template to byte array
        /// </summary>
        /// <returns></returns>
        public byte[] ToByteArray()
        {
            using (MemoryStream ms = new MemoryStream())
            {
                // The result can be passed to Open(byte[]) with the same DisableEncryption
                // setting.
                SaveInternal(ms);
                if (AppData.DA.Config.GetBoolValue("DisableEncryption"))
                {
                    byte[] file = ms.ToArray();
                    return file;
                }
                byte[] encodedFile = KeyEncoder.Encode(ms.ToArray());
                return encodedFile;
            }
        }

        public bool UnBind()
        {
            // Nothing happens for a template with no master, and it returns false.
            if (MasterTemplateID > 0)
            {
                AppData.Template appDataTemplate = AppData.DA.Template.GetByName(TemplateName);
                AppData.Template masterAppDataTemplate = AppData.DA.Template.Get(MasterTemplateID);
                // The master opens through the access check, so a user without access to it gets
                // false here.
                CardTemplate masterTemplate = Open(masterAppDataTemplate.Name);
                if (masterTemplate == null)
                    return false;
                if (masterTemplate != null && masterTemplate.ChildTemplateIDList.Contains(appDataTemplate.TemplateID))
                {
                    masterTemplate.ChildTemplateIDList.Remove(appDataTemplate.TemplateID);
                }

                // Every master field loses MasterBind, not only those that were bound to this
                // template.
                foreach (ITemplateField masterField in masterTemplate.DataFieldManager)
                {
                    masterField.MasterBind = false;
                }

                try
                {
                    masterTemplate.Save();
                }
                catch (Exception eMaster)
                {
                    Common.Logging.Instance.LogEvent(this, System.Diagnostics.TraceEventType.Error, "Error removing master template child references.");
                    Common.Logging.Instance.LogException(this, System.Diagnostics.TraceEventType.Error, eMaster);
                    // When the master cannot be saved, the method returns false before this
                    // template is changed, so MasterTemplateID keeps its value.
                    return false;
                }

                MasterTemplateID = 0;
                bool unbound = false;
                DataSource templateBindDataSource = null;
                foreach (string dataSourceName in this.DataFieldManager.DataSourceList.Keys)
                {
                    if (this.DataFieldManager.DataSourceList[dataSourceName].TemplateBind)
                    {
                        templateBindDataSource = this.DataFieldManager.DataSourceList[dataSourceName];
                        if (templateBindDataSource != null)
                        {
                            foreach (ITemplateField field in this.DataFieldManager.ToArray())
                            {
                                // Fields bound through the master's table move to this template's
                                // own data-entry source. Each gets an empty table name, a column
                                // name derived from its field name and no ChildBind. A moved key
                                // field makes the manager reset the key field.
                                if (field.DataSource.TemplateBind && field.TableName.Equals(masterTemplate.TableName))
                                {
                                    field.ChildBind = false;
                                    field.DataSource = this.DataFieldManager.DataEntryDataSource;
                                    field.TableName = string.Empty;
                                    field.DBName = Global.CreateValidDBName(field.Name);
                                    if (field.IsKeyField)
                                    {
                                        this.DataFieldManager.ResetKeyField(this, true);
                                    }
                                }
                            }

                            // The card record table is dropped so the checks below can rebuild it
                            // for the new field set.
                            if (this.DataFieldManager.CardDatabase == null)
                                this.DataFieldManager.CardDatabase = new CardDatabase(TableName, this.DataFieldManager);
                            if (this.DataFieldManager.CardDatabase.CardRecordTableExits())
                                this.DataFieldManager.CardDatabase.RemoveCardRecordTable();

                            this.DataFieldManager.TemplateBindDataSource.PrimaryTableName = string.Empty;
                            unbound = true;
                        }
                    }
                }

                if (unbound)
                {
                    try
                    {
                        // Re-runs the new-template checks before saving. If an unowned table with
                        // this name exists, CheckForExistingTable throws; the catch below logs it
                        // and returns false.
                        CheckForExistingTable();
                        CheckForKeyField();
                        CheckForSystemFields();
                        Save();
                        return true;
                    }
                    catch (Exception eChild)
                    {
                        Common.Logging.Instance.LogEvent(this, System.Diagnostics.TraceEventType.Error, "Error removing child template child references.");
                        Common.Logging.Instance.LogException(this, System.Diagnostics.TraceEventType.Error, eChild);
                        return false;
                    }
                }
            }
            return false;
        }

        public static void ValidateTemplate(CardTemplate cardTemplate)
        {
            DataFieldManager fields = cardTemplate.DataFieldManager;
            bool usesPelveRo = false;
            // Each check throws its own typed exception, in this order. A template with no fields
            // passes all of them.
            if (fields.Count > 0)
            {
                foreach (ITemplateField field in fields)
                {
                    if (field.DataSource.ProviderType == DataSource.ProviderTypeEnum.PelveRo)
                        usesPelveRo = true;
                }

                // When any field uses PelveRo, every field must have the same non-empty table name
                // and a non-empty column name. For example, fields on tables "A" and "B" fail with
                // the multi-table exception.
                if (usesPelveRo)
                {
                    string pelveRoTableName = string.Empty;
                    foreach (ITemplateField field in fields)
                    {
                        if (field.TableName == string.Empty)
                        {
                            throw new TemplatePelveRoTableNotDefinedException(Core.Properties.Resources.PelveRoTemplateMissingTableName);
                        }
                        if (pelveRoTableName == string.Empty)
                        {
                            pelveRoTableName = field.TableName;
                        }
                        else if (pelveRoTableName != field.TableName)
                        {
                            throw new TemplatePelveRoMultiTableException(Core.Properties.Resources.PelveRoTemplateUsingMultipleTableNames);
                        }
                        if (field.DBName == string.Empty)
                        {
                            throw new TemplatePelveRoMultiTableException(Core.Properties.Resources.PelveRoTemplateMissingFieldName);
                        }
                    }
                }

                bool hasPrimaryTable = false;
                foreach (DataSource dataSource in cardTemplate.DataFieldManager.DataSourceList.Values)
                {
                    if (dataSource.PrimaryTableName != string.Empty)
                    {
                        hasPrimaryTable = true;
                    }
                }
                // Several live-link sources need one of them to name a primary table, or the
                // template is rejected.
                if (!hasPrimaryTable && cardTemplate.NumLiveLinkDataSources > 1)
                {
                    throw new TemplatePrimaryTableNotDefinedException(Core.Properties.Resources.TemplateMissingPrimaryTable);
                }

                bool hasAutoIncrementField = false;
                foreach (ITemplateField field in fields)
                {
                    // Fields whose data source has an empty name belong to the template's own
                    // table, and at most one of those may be a sequence Number64 field.
                    if (field.DataSource.DataSourceName == string.Empty)
                    {
                        if (field is FieldNum64 && (field as FieldNum64).IsSequence)
                        {
                            if (hasAutoIncrementField)
                            {
                                throw new TemplateMultiAutoIncrementFieldException(Core.Properties.Resources.TemplateHasMultipleAutoIncrementFields);
                            }
                            hasAutoIncrementField = true;
                        }
                    }
                }

                foreach (ITemplateField field in fields)
                {
                    // Every field on a named, non-Folder source must carry both a table name and a
                    // column name.
                    if (field.DataSource.ProviderType != DataSource.ProviderTypeEnum.Folder && field.DataSource.DataSourceName != string.Empty)
                    {
                        if (string.IsNullOrEmpty(field.TableName))
                        {
                            throw new TemplateLiveLinkTableNameMissingException(Core.Properties.Resources.TemplateUsingLiveLinkMissingTableName);
                        }
                        if (string.IsNullOrEmpty(field.DBName))
                        {
                            throw new TemplateLiveLinkFieldNameMissingException(Core.Properties.Resources.TemplateUsingLiveLinkMissingFieldName);
                        }
                    }
                }

                // Only the first field's provider is checked. A non-default provider there with no
                // key field is rejected.
                if (fields[0].DataSource.ProviderType != default(DataSource.ProviderTypeEnum) && fields.KeyField == null)
                {
                    throw new TemplateLiveLinkKeyFieldMissingException(Core.Properties.Resources.TemplateUsingLiveLinkMissingKeyField);
                }

                if (Common.LicenseTracker.Instance.LicenseLevel != Common.AsureIDLicenseLevel.Exchange &&
                    Common.LicenseTracker.Instance.LicenseLevel != Common.AsureIDLicenseLevel.DeveloperEncoding &&
                    Common.LicenseTracker.Instance.LicenseLevel != Common.AsureIDLicenseLevel.EasyLobby_Edition)
                {
                    // Technology objects on the first card need one of the three listed license
                    // levels.
                    if (cardTemplate.Cards[0].TechnologyObjects != null && cardTemplate.Cards[0].TechnologyObjects.Count > 0)
                    {
                        throw new TemplateException(Core.Properties.Resources.TemplateExceptionSmartCardLicenseLevel);
                    }
                }
            }
        }

        public void ValidateTemplate()
        {
            ValidateTemplate(this);
        }

        public static bool TemplateNameExists(string templateName)
        {
            AppData.DA.Database.Open();
            // Opens the database first, since the name lookup reads it.
            return AppData.DA.Template.GetByName(templateName) != null;
        }

        public void CheckForExistingTable()
        {
            // The throwing variant, used before saving a new or unbound template.
            CheckForExistingTable(true);
        }

        internal bool CheckForExistingTable(bool throwExceptionIfFound)
        {
            bool tableExists = false;
            AppData.DA.Database.Open();
            // The record definition is renamed to TableName first, so the table check below looks
            // at the current name.
            this.DataFieldManager.CardRecordDefinition.Name = TableName;
            if (this.DataFieldManager.CardDatabase == null)
                this.DataFieldManager.CardDatabase = new CardDatabase(TemplateName, this.DataFieldManager);
            if (this.DataFieldManager.CardDatabase.CardRecordTableExits())
            {
                AppData.Template appDataTemplate = AppData.DA.Template.GetByName(TemplateName);
                // An existing table with no stored template under this name throws when asked.
                // When a stored template has the name, the method only reports that the table
                // exists.
                if (appDataTemplate == null && throwExceptionIfFound)
                    throw new TemplateTableAlreadyExistsException(Core.Properties.Resources.TemplateTableAlreadyExists);
                tableExists = true;
            }
            return tableExists;
        }

        public CheckKeyFieldReturnType CheckForKeyField()
        {
            CheckKeyFieldReturnType result = CheckKeyFieldReturnType.NoKeyFieldCreated;
            this.DataFieldManager.CardRecordDefinition.Name = TableName;
            // A template with no fields returns NoKeyFieldCreated without changes.
            if (this.DataFieldManager.Count > 0)
            {
                bool hasPrimaryTable = false;
                foreach (DataSource dataSource in this.DataFieldManager.DataSourceList.Values)
                {
                    if (dataSource.PrimaryTableName != string.Empty)
                    {
                        hasPrimaryTable = true;
                    }
                }

                // With no primary table and exactly one live-link source, the primary table is
                // inferred from the fields. The first non-Folder, non-cloned field with a table
                // name sets the candidate; a later non-Folder field on another table cancels it.
                // For example, two fields on "Emp" give "Emp"; adding one on "Dept" after them
                // gives none.
                if (!hasPrimaryTable && this.DataFieldManager.NumLiveLinkDataSources == 1)
                {
                    DataSource primaryDataSource = null;
                    string primaryTableName = string.Empty;
                    foreach (ITemplateField field in this.DataFieldManager)
                    {
                        if (field.TableName != string.Empty && field.DataSource.ProviderType != DataSource.ProviderTypeEnum.Folder &&
                            primaryTableName == string.Empty && !field.IsClonedField(TableName))
                        {
                            primaryDataSource = field.DataSource;
                            primaryTableName = field.TableName;
                        }
                        if (field.TableName != string.Empty && field.TableName != primaryTableName &&
                            field.DataSource.ProviderType != DataSource.ProviderTypeEnum.Folder)
                            primaryDataSource = null;
                    }
                    if (primaryDataSource != null)
                    {
                        primaryDataSource.PrimaryTableName = primaryTableName;
                    }
                }

                if (this.DataFieldManager.KeyField == null)
                {
                    // The first field decides the provider. For PelveRo, a field mapped to column
                    // "EMPID" becomes the key; if several are mapped, the last wins.
                    if (this.DataFieldManager[0].DataSource.ProviderType == DataSource.ProviderTypeEnum.PelveRo)
                    {
                        foreach (ITemplateField field in this.DataFieldManager)
                        {
                            if (field.DBName == "EMPID")
                            {
                                this.DataFieldManager.KeyField = field;
                            }
                        }
                    }
                    else
                    {
                        bool keyFieldFound = false;
                        foreach (DataSource dataSource in this.DataFieldManager.DataSourceList.Values)
                        {
                            // Each non-Folder source with a primary table that initializes is
                            // searched for a field mapped to that table's key column. A field
                            // found this way becomes a mandatory key with no default, no ChildBind
                            // and no sequence.
                            if (dataSource.ProviderType != DataSource.ProviderTypeEnum.Folder && dataSource.PrimaryTableName != string.Empty)
                            {
                                string errorMessage = string.Empty;
                                if (dataSource.Initialize(out errorMessage))
                                {
                                    dataSource.InitializeTable(dataSource.PrimaryTableName);
                                    foreach (ITemplateField field in this.DataFieldManager)
                                    {
                                        if (field.DataSource == dataSource && field.DBName == dataSource.Tables[dataSource.PrimaryTableName].KeyColumnName)
                                        {
                                            field.IsMandatory = true;
                                            field.RawDefaultValue = null;
                                            field.ChildBind = false;
                                            if (field is FieldNum64 && (field as FieldNum64).IsSequence)
                                            {
                                                (field as FieldNum64).IsSequence = false;
                                            }
                                            this.DataFieldManager.KeyField = field;
                                            keyFieldFound = true;
                                            break;
                                        }
                                    }

                                    // When a source has no such field, one is created, Record ID
                                    // is removed and the search stops. Sources later in the list
                                    // are searched even after a key is found, and a later match
                                    // replaces the key field.
                                    if (!keyFieldFound)
                                    {
                                        CreatePrimayTableKeyField(dataSource);
                                        this.DataFieldManager.RemoveRecordID();
                                        result = CheckKeyFieldReturnType.LiveLinkKeyFieldCreated;
                                        keyFieldFound = true;
                                        break;
                                    }
                                }
                            }
                        }

                        if (!keyFieldFound)
                        {
                            // With no live-link key, the template's own table is used when any
                            // field sits on the unnamed source, or on a Folder source that uses
                            // the template key field.
                            bool usesNativeKey = false;
                            foreach (ITemplateField field in this.DataFieldManager)
                            {
                                if (field.DataSource.DataSourceName == string.Empty ||
                                    (field.DataSource.ProviderType == DataSource.ProviderTypeEnum.Folder && field.DataSource.FolderUsesTemplateKeyField))
                                {
                                    usesNativeKey = true;
                                    break;
                                }
                            }

                            if (usesNativeKey)
                            {
                                foreach (ITemplateField field in this.DataFieldManager)
                                {
                                    // An existing native sequence field becomes the key; if there
                                    // are several, the last wins. When none exists,
                                    // CreateNativeTableKeyField builds Record ID, and the result
                                    // stays NoKeyFieldCreated.
                                    if (field is FieldNum64 && (field as FieldNum64).IsSequence && field.DataSource.DataSourceName.Equals(string.Empty))
                                    {
                                        this.DataFieldManager.KeyField = field;
                                        result = CheckKeyFieldReturnType.NativeKeyFieldCreated;
                                    }
                                }
                                if (result == CheckKeyFieldReturnType.NoKeyFieldCreated)
                                    CreateNativeTableKeyField();
                            }
                        }
                    }
                }

                // Data view templates also get a field for each foreign-key column not yet mapped.
                if (DataViewName != string.Empty)
                {
                    CheckForForeignKeyFields();
                }
            }
            return result;
        }

        public void CheckForSystemFields()
        {
            bool usesPelveRo = false;
            foreach (ITemplateField field in this.DataFieldManager)
            {
                if (field.DataSource.ProviderType == DataSource.ProviderTypeEnum.PelveRo)
                    usesPelveRo = true;
            }

            // PelveRo templates and templates with no fields get no system fields. Otherwise, when
            // any of the six is absent, the missing ones are created and existing ones left alone.
            if (m_fields.Count > 0 && !usesPelveRo)
            {
                if (!(this.DataFieldManager.FieldExists("Print Count") &&
                      this.DataFieldManager.FieldExists("Print Date") &&
                      this.DataFieldManager.FieldExists("Print By") &&
                      this.DataFieldManager.FieldExists("Voided") &&
                      this.DataFieldManager.FieldExists("Void Date") &&
                      this.DataFieldManager.FieldExists("Void By")))
                {
                    CreateNativeTableSystemFields();
                }
            }
        }

        internal void CreateNativeTableKeyField()
        {
            try
            {
                if (m_fields.Count > 0)
                {
                    bool usesLiveLink = false;
                    foreach (ITemplateField field in this.DataFieldManager)
                    {
                        // A field counts as live-link when its source is not the data-entry
                        // source, not template-bound and not Folder.
                        if (!field.DataSource.IsDataEntryDataSource && !field.DataSource.TemplateBind &&
                            field.DataSource.ProviderType != DataSource.ProviderTypeEnum.Folder)
                        {
                            usesLiveLink = true;
                            break;
                        }
                    }

                    if (usesLiveLink)
                    {
                        bool keyFieldCreated = false;
                        bool keyFieldNameInUse = false;
                        string keyFieldName = string.Empty;
                        // The first field on a named source with a table supplies the key column.
                        // Its type is the first supported field type matching the column's DbType,
                        // defaulting to Text. The new field sits on a fresh, empty DataSource with
                        // an empty table name.
                        foreach (ITemplateField field in this.DataFieldManager)
                        {
                            if (field.DataSource.DataSourceName != string.Empty && !string.IsNullOrEmpty(field.TableName))
                            {
                                DataSource keyDataSource = field.DataSource;
                                string keyTableName = field.TableName;
                                DataSource.TableInfo tableInfo = keyDataSource.Tables[keyTableName];
                                DataSource.ColumnInfo keyColumn = tableInfo.Columns[tableInfo.KeyColumnName];
                                System.Data.DbType keyDbType = keyColumn.DbType;
                                DataFieldType keyFieldType = DataFieldType.Text;
                                DataSource newDataSource = new DataSource();
                                string newTableName = string.Empty;
                                bool fieldTypeFound = false;
                                foreach (DataFieldType dataFieldType in SupportedDataFieldTypes)
                                {
                                    List<System.Data.DbType> supportedDbTypes = GetSupportedDbTypesForFieldType(dataFieldType);
                                    if (supportedDbTypes.Contains(keyDbType) && !fieldTypeFound)
                                    {
                                        keyFieldType = dataFieldType;
                                        fieldTypeFound = true;
                                    }
                                }

                                keyFieldName = tableInfo.KeyColumnName;
                                foreach (ITemplateField existingField in this.DataFieldManager)
                                {
                                    // When an existing field already maps the key column, its
                                    // field name is taken as the key field name, and after
                                    // creation the manager's field under that name is removed.
                                    if (existingField.DBName == tableInfo.KeyColumnName)
                                    {
                                        keyFieldName = existingField.Name;
                                        keyFieldNameInUse = true;
                                    }
                                }

                                this.DataFieldManager.CreateAndAddDataField(keyFieldType, keyFieldName, null, newDataSource, newTableName, tableInfo.KeyColumnName, true);
                                keyFieldCreated = true;
                                break;
                            }
                        }

                        if (keyFieldCreated)
                        {
                            if (keyFieldNameInUse)
                            {
                                this.DataFieldManager.RemoveField(this.DataFieldManager[keyFieldName]);
                            }
                            this.DataFieldManager[keyFieldName].IsMandatory = true;
                            this.DataFieldManager[keyFieldName].RawDefaultValue = null;
                        }
                    }
                    else
                    {
                        // Without live-link sources the key is Record ID on the data-entry source,
                        // column "RecordID". An existing Record ID is only flagged as key.
                        DataSource keyDataSource = this.DataFieldManager.DataEntryDataSource;
                        string keyTableName = string.Empty;
                        if (!this.DataFieldManager.FieldExists("Record ID"))
                            this.DataFieldManager.CreateAndAddDataField(DataFieldType.Number64, "Record ID", null, keyDataSource, keyTableName, "RecordID", true);
                        else
                            this.DataFieldManager["Record ID"].IsKeyField = true;

                        // The record definition must hold an entry captioned "Record ID" that
                        // implements IAutoIncDataFieldDef, so the database numbers new records
                        // itself.
                        IDataFieldDefinition recordIdDefinition = this.DataFieldManager.CardRecordDefinition.FieldDefinitions.FindByCaption("Record ID");
                        this.DataFieldManager["Record ID"].IsInternal = true;
                        (this.DataFieldManager["Record ID"] as FieldNum64).IsSequence = true;
                        (recordIdDefinition as IAutoIncDataFieldDef).AutoIncrement = true;
                    }
                }
            }
            catch (Exception e)
            {
                throw e;
            }
        }

        internal void CreatePrimayTableKeyField(DataSource keyDataSource)
        {
            try
            {
                if (m_fields.Count > 0)
                {
                    string primaryTableName = keyDataSource.PrimaryTableName;
                    DataSource.TableInfo tableInfo = keyDataSource.Tables[primaryTableName];
                    // When the table lacks its key column in Columns, String is assumed, and the
                    // field type search then usually lands on Text.
                    System.Data.DbType keyDbType = System.Data.DbType.String;
                    if (tableInfo.Columns.ContainsKey(tableInfo.KeyColumnName))
                    {
                        keyDbType = tableInfo.Columns[tableInfo.KeyColumnName].DbType;
                    }

                    DataFieldType keyFieldType = DataFieldType.Text;
                    foreach (DataFieldType dataFieldType in SupportedDataFieldTypes)
                    {
                        List<System.Data.DbType> supportedDbTypes = GetSupportedDbTypesForFieldType(dataFieldType);
                        if (supportedDbTypes.Contains(keyDbType))
                        {
                            keyFieldType = dataFieldType;
                            break;
                        }
                    }

                    string keyFieldName = tableInfo.KeyColumnName;
                    // When the data view has an entry for this table, the key field takes the
                    // view's alias for the key column, or the column name if there is no alias.
                    CardData.DataView dataView = CardData.DataView.Open(DataViewName);
                    if (dataView != null && dataView.DataViewTables != null)
                    {
                        foreach (CardData.DataView.DataViewTableInfo viewTableInfo in dataView.DataViewTables.Values)
                        {
                            if (viewTableInfo != null && viewTableInfo.TableName == tableInfo.Name)
                            {
                                if (string.IsNullOrEmpty(viewTableInfo.GetColumnInfo(keyFieldName).AliasName))
                                {
                                    keyFieldName = viewTableInfo.GetColumnInfo(keyFieldName).ColumnName;
                                }
                                else
                                {
                                    keyFieldName = viewTableInfo.GetColumnInfo(keyFieldName).AliasName;
                                }
                                break;
                            }
                        }
                    }

                    // A name clash gets a unique variant from CreateUniqueFieldName, so an
                    // existing user field is never replaced.
                    if (this.DataFieldManager.FieldExists(keyFieldName))
                    {
                        keyFieldName = this.DataFieldManager.CreateUniqueFieldName(keyFieldName, 0);
                    }

                    if (tableInfo == null || string.IsNullOrEmpty(tableInfo.KeyColumnName))
                    {
                        throw new TemplateLiveLinkKeyFieldMissingException(Core.Properties.Resources.TemplateUsingLiveLinkMissingKeyField);
                    }

                    this.DataFieldManager.CreateAndAddDataField(keyFieldType, keyFieldName, null, keyDataSource, primaryTableName, tableInfo.KeyColumnName, true);
                    this.DataFieldManager[keyFieldName].IsMandatory = true;
                    this.DataFieldManager[keyFieldName].RawDefaultValue = null;

                    // The key field gets a text object with Visibility Never on the front CYM
                    // panel, so the design references it without printing it. That panel must
                    // exist.
                    TemplateObjectText keyTextObject = new TemplateObjectText(this.DataFieldManager, keyFieldName, this.DataFieldManager[keyFieldName].FieldType);
                    keyTextObject.Visibility = FieldVisibility.Never;
                    Cards[0].FrontSide.Panels.GetPanelOfType(PanelType.CYM_PANEL).Add(keyTextObject);
                }
            }
            catch (Exception e)
            {
                // Any failure above, including a missing key column, is thrown again as the
                // missing-key-field exception, with the original as inner exception.
                throw new TemplateLiveLinkKeyFieldMissingException(Core.Properties.Resources.TemplateUsingLiveLinkMissingKeyField, e);
            }
        }

        internal void CheckForForeignKeyFields()
        {
            CardData.DataView dataView = CardData.DataView.Open(DataViewName);
            if (dataView != null)
            {
                foreach (CardData.DataView.DataViewTableInfo tableInfo in dataView.DataViewTables.Values)
                {
                    if (tableInfo.ForeignKeyColumnName != string.Empty)
                    {
                        // A foreign-key column already mapped by some field under any name is
                        // skipped.
                        if (!this.DataFieldManager.ContainsFieldWithDBName(tableInfo.ForeignKeyColumnName))
                        {
                            CardData.DataView.DataViewTableInfo foreignTableInfo = dataView.DataViewTables[tableInfo.ForeignKeyDataViewTableName];
                            string foreignTableName = foreignTableInfo.TableName;
                            DataSource foreignDataSource = foreignTableInfo.DataSource;
                            string errorText = string.Empty;
                            // The foreign table's source is initialized and its table loaded, so
                            // the column's DbType can be read for the field type.
                            foreignDataSource.Initialize(out errorText);
                            foreignDataSource.InitializeTable(foreignTableName);
                            DataSource.TableInfo foreignTable = foreignDataSource.Tables[foreignTableName];
                            DataSource.ColumnInfo foreignKeyColumn = foreignTable.Columns[tableInfo.ForeignKeyColumnName];
                            DataFieldType fieldType = DataFieldType.Text;
                            string fieldName = string.Empty;
                            if (string.IsNullOrEmpty(foreignTableInfo.GetColumnInfo(tableInfo.ForeignKeyColumnName).AliasName))
                            {
                                fieldName = foreignTableInfo.GetColumnInfo(tableInfo.ForeignKeyColumnName).ColumnName;
                            }
                            else
                            {
                                fieldName = foreignTableInfo.GetColumnInfo(tableInfo.ForeignKeyColumnName).AliasName;
                            }

                            foreach (DataFieldType dataFieldType in SupportedDataFieldTypes)
                            {
                                List<System.Data.DbType> supportedDbTypes = GetSupportedDbTypesForFieldType(dataFieldType);
                                if (supportedDbTypes.Contains(foreignKeyColumn.DbType))
                                {
                                    fieldType = dataFieldType;
                                    break;
                                }
                            }

                            // The new field is not a key field, and its default is cleared so its
                            // value comes from the linked record.
                            this.DataFieldManager.CreateAndAddDataField(fieldType, fieldName, null, foreignDataSource, foreignTableName, foreignKeyColumn.Name, false);
                            this.DataFieldManager[fieldName].RawDefaultValue = null;
                        }
                    }
                }
            }
        }

        internal bool CreateNativeTableSystemFields()
        {
            bool fieldsCreated = false;
            if (m_fields.Count > 0)
            {
                // System fields live in the template's own data-entry table with an empty table
                // name and are marked internal, so orphan stripping never removes them.
                DataSource dataEntryDataSource = this.DataFieldManager.DataEntryDataSource;
                string tableName = string.Empty;

                if (!this.DataFieldManager.FieldExists("Print Count"))
                {
                    // Counts start at 0 and voided starts false. Both dates start null with the
                    // "MM/dd/yyyy" format and a specific-date default type, and the "by" fields
                    // start empty.
                    FieldNum64 printCountField = (FieldNum64)this.DataFieldManager.CreateAndAddDataField(DataFieldType.Number64, "Print Count", null, dataEntryDataSource, tableName, "PrintCount", false);
                    printCountField.IsInternal = true;
                    printCountField.RawDefaultValue = 0L;
                    fieldsCreated = true;
                }
                if (!this.DataFieldManager.FieldExists("Print Date"))
                {
                    FieldDate printDateField = (FieldDate)this.DataFieldManager.CreateAndAddDataField(DataFieldType.Date, "Print Date", null, dataEntryDataSource, tableName, "PrintDateTime", false);
                    printDateField.IsInternal = true;
                    printDateField.Format = "MM/dd/yyyy";
                    printDateField.DefaultDateType = DefaultDateFieldSource.SpecificDate;
                    printDateField.RawDefaultValue = null;
                    fieldsCreated = true;
                }
                if (!this.DataFieldManager.FieldExists("Print By"))
                {
                    FieldText printByField = (FieldText)this.DataFieldManager.CreateAndAddDataField(DataFieldType.Text, "Print By", null, dataEntryDataSource, tableName, "PrintBy", false);
                    printByField.IsInternal = true;
                    printByField.RawDefaultValue = string.Empty;
                    fieldsCreated = true;
                }
                if (!this.DataFieldManager.FieldExists("Voided"))
                {
                    FieldBool voidedField = (FieldBool)this.DataFieldManager.CreateAndAddDataField(DataFieldType.Bool, "Voided", null, dataEntryDataSource, tableName, "VoidFlag", false);
                    voidedField.IsInternal = true;
                    voidedField.RawDefaultValue = false;
                    fieldsCreated = true;
                }
                if (!this.DataFieldManager.FieldExists("Void Date"))
                {
                    FieldDate voidDateField = (FieldDate)this.DataFieldManager.CreateAndAddDataField(DataFieldType.Date, "Void Date", null, dataEntryDataSource, tableName, "VoidDateTime", false);
                    voidDateField.IsInternal = true;
                    voidDateField.Format = "MM/dd/yyyy";
                    voidDateField.DefaultDateType = DefaultDateFieldSource.SpecificDate;
                    voidDateField.RawDefaultValue = null;
                    fieldsCreated = true;
                }
                if (!this.DataFieldManager.FieldExists("Void By"))
                {
                    FieldText voidByField = (FieldText)this.DataFieldManager.CreateAndAddDataField(DataFieldType.Text, "Void By", null, dataEntryDataSource, tableName, "VoidBy", false);
                    voidByField.IsInternal = true;
                    voidByField.RawDefaultValue = string.Empty;
                    fieldsCreated = true;
                }
            }
            // True when at least one of the six fields was created by this call.
            return fieldsCreated;
        }

        internal static List<System.Data.DbType> GetSupportedDbTypesForFieldType(DataFieldType fieldType)
        {
            // Number32 and Number64 share the FieldNum64 list, and Photo and Signature share the
            // FieldImage list. Any other type gets a new empty list, so it matches no column.
            switch (fieldType)
            {
                case DataFieldType.Text:
                    return FieldText.SupportedDBTypes;
                case DataFieldType.List:
                    return FieldList.SupportedDBTypes;
                case DataFieldType.Date:
                    return FieldDate.SupportedDBTypes;
                case DataFieldType.Bool:
                    return FieldBool.SupportedDBTypes;
                case DataFieldType.Number32:
                case DataFieldType.Number64:
                    return FieldNum64.SupportedDBTypes;
                case DataFieldType.Photo:
                case DataFieldType.Signature:
                    return FieldImage.SupportedDBTypes;
            }
            return new List<System.Data.DbType>(0);
        }

        internal bool FromTemplateDesign()
        {
            AsTemplateDesign design = m_design;
            // Returns false only when there is no design object. Otherwise Cards is replaced in
            // full.
            if (design == null)
            {
                return false;
            }

            Cards.Clear();
            foreach (AsCard asCard in design.Cards)
            {
                // The card constructor already creates empty sides from NumberOfSides. Pages
                // matching FrontPage or BackPage replace them, and any other page is skipped.
                Card card = new Card(this, asCard.CardType, asCard.CardOrientation, asCard.NumberOfSides);
                card.MirrorFrontToBack = asCard.MirrorFrontToBack;
                if (asCard.CardType == CardSize.CUSTOM)
                {
                    card.CustomCardSize = asCard.CustomCardSize;
                }

                foreach (ITemplateTechnology technology in asCard.TechnologyObjects)
                {
                    card.TechnologyObjects.Add(technology);
                }

                foreach (AsPage page in asCard.Pages)
                {
                    CardSide cardSide = new CardSide(card);
                    if (page == asCard.FrontPage)
                    {
                        cardSide.Side = Side.Front;
                        card.FrontSide = cardSide;
                    }
                    else if (page == asCard.BackPage)
                    {
                        cardSide.Side = Side.Back;
                        card.BackSide = cardSide;
                    }
                    else
                    {
                        continue;
                    }

                    // Backgrounds and template objects are taken over by reference from the
                    // design. Conditions, data containers and barcodes are pointed at this
                    // template's field manager, so their bindings resolve to the loaded fields.
                    foreach (TemplateObjectBackground background in page.BackgroundObjects)
                    {
                        if (background.Condition != null)
                        {
                            background.Condition.DataFieldManager = this.DataFieldManager;
                        }
                        cardSide.BackgroundObjects.Add(background);
                    }

                    foreach (AsObjectLayer layer in page.Layers)
                    {
                        CardPanel panel = new CardPanel(cardSide, layer.PanelType);
                        foreach (SerializableObject obj in layer.TemplateObjects)
                        {
                            if (obj is ITemplateDataContainer)
                            {
                                ITemplateDataContainer dataContainer = obj as ITemplateDataContainer;
                                dataContainer.DataFieldManager = this.DataFieldManager;
                            }
                            // Only visual objects are placed in the panel; other objects in the
                            // layer are left out of the rebuilt card.
                            if (obj is ITemplateObjectVisual)
                            {
                                ITemplateObjectVisual visualObj = obj as ITemplateObjectVisual;
                                if (visualObj.Condition != null)
                                {
                                    visualObj.Condition.DataFieldManager = this.DataFieldManager;
                                }
                                if (obj is TemplateObjectBarcode)
                                {
                                    (obj as TemplateObjectBarcode).DataFieldManager = this.DataFieldManager;
                                }
                                panel.Add(visualObj);
                            }
                        }
                        cardSide.Panels.Add(panel);
                    }
                }
                Cards.Add(card);
            }
            return true;
        }

        internal static AsTemplateDesign CardTemplateToTemplateDesign(CardTemplate cardTemplate)
        {
            AsTemplateDesign design = new AsTemplateDesign();
            foreach (Card card in cardTemplate.Cards)
            {
                AsCard asCard = new AsCard(card.CardNumberOfSides, card.Orientation);
                asCard.CardType = card.CardSize;
                if (asCard.CardType == CardSize.CUSTOM)
                {
                    asCard.CustomCardSize = card.CustomCardSize;
                }
                // Every card in the design takes MirrorFrontToBack from the first card.
                asCard.MirrorFrontToBack = cardTemplate.Cards[0].MirrorFrontToBack;

                foreach (ITemplateTechnology technology in card.TechnologyObjects)
                {
                    // Technology objects that are not SerializableObject are left out of the
                    // design, so they are not saved.
                    if (technology is SerializableObject)
                    {
                        asCard.TechnologyObjects.Add(technology as SerializableObject);
                    }
                }

                foreach (CardSide cardSide in card.CardSides)
                {
                    AsPage page = new AsPage(card.CardSize);
                    if (cardSide == card.FrontSide)
                    {
                        asCard.FrontPage = page;
                    }
                    else if (cardSide == card.BackSide)
                    {
                        asCard.BackPage = page;
                    }
                    else
                    {
                        continue;
                    }

                    foreach (TemplateObjectBackground background in cardSide.BackgroundObjects)
                    {
                        page.BackgroundObjects.Add(background);
                    }

                    foreach (CardPanel panel in cardSide.Panels)
                    {
                        // Each panel becomes one layer of the same type, built from the panel's
                        // objects.
                        AsObjectLayer layer = new AsObjectLayer(panel.PanelType, panel);
                        page.Layers.Add(layer);
                    }
                }
                design.Cards.Add(asCard);
            }
            return design;
        }

        internal void RemoveUnusedLiveLinkDataSources()
        {
            // Runs only when a card record table exists; otherwise every data source is kept.
            if (this.DataFieldManager.CardDatabase != null && this.DataFieldManager.CardDatabase.CardRecordTableExits())
            {
                List<DataSource> unusedDataSources = new List<DataSource>(1);
                foreach (DataSource dataSource in this.DataFieldManager.DataSourceList.Values)
                {
                    // Template-bound sources are always kept. Any other source is dropped when no
                    // field uses it, either as its data source or among its alternate sources.
                    if (!dataSource.TemplateBind)
                    {
                        bool inUse = false;
                        foreach (ITemplateField field in this.DataFieldManager)
                        {
                            if (field.DataSource == dataSource)
                            {
                                inUse = true;
                                break;
                            }
                            foreach (DataSource alternateDataSource in field.AlternateDataSources)
                            {
                                if (alternateDataSource == dataSource)
                                {
                                    inUse = true;
                                    break;
                                }
                            }
                        }
                        if (!inUse)
                        {
                            unusedDataSources.Add(dataSource);
                        }
                    }
                }

                // Removal waits until the scan is done, because a dictionary cannot change while
                // it is being enumerated.
                foreach (DataSource dataSource in unusedDataSources)
                {
                    this.DataFieldManager.DataSourceList.Remove(dataSource.DataSourceName);
                }
            }
        }

        /// <summary>
        /// The name of the table that will contain the <code>CardRecord</code>s
        /// for this template.
        /// </summary>
        public string TableName
        {
            get { return m_tableName; }
            set
            {
                // Compares the raw value with the stored, normalized name. The table name is
                // stored after CreateValidDBName and then OnTableNameChanged is raised.
                if (m_tableName != value)
                {
                    m_tableName = Global.CreateValidDBName(value);
                    TableNameChanged();
                }
            }
        }

        /// <summary>
        /// A friendly name used to identify the template in lists
        /// and other user interface representations.
        /// </summary>
        public string TemplateName
        {
            get { return m_templateName; }
            set
            {
                // Raises OnTemplateNameChanged on every set, even when the value is unchanged.
                m_templateName = value;
                TemplateNameChanged();
            }
        }

        public long MasterTemplateID
        {
            get { return m_masterTemplateID; }
            set
            {
                m_masterTemplateID = value;
            }
        }

        public List<long> ChildTemplateIDList
        {
            // The live list is returned, so Save and UnBind change it in place before the master
            // is saved.
            get { return m_childTemplateIDList; }
        }

        /// <summary>
        /// The collection of <code>DataField</code>s that comprise 
        /// the datafields of this <code>CardTemplate</code> object.
        /// </summary>
        public DataFieldManager DataFieldManager
        {
            get { return m_fields; }
            set { m_fields = value; }
        }

		public CardDatabase CardDatabase
		{
			// Null when the manager is null; otherwise the manager's CardDatabase, which may
			// itself be null.
			get { return (DataFieldManager != null) ? DataFieldManager.CardDatabase : null; }
		}

        /// <summary>
        /// When the template is opened, it is stored here as an internal design object.
        /// </summary>
        public AsTemplateDesign Design
        {
            // The design as last loaded or saved; edits to Cards do not show here until
            // SaveInternal runs.
            get { return m_design; }
        }

        /// <summary>
        /// Indicates whether or not the template has unsaved (dirty) state.
        /// </summary>
        public bool Dirty
        {
            // Reports true in every case.
            get { return true; }
        }

        /// <summary>
        /// Indicates whether the current <code>CardTemplate</code> object contains
        /// actual <code>CardRecord</code>s or just contains templatized information.
        /// </summary>
        public bool IsDataBound
        {
            get
            {
				// True only when the card database is open and holds at least one record.
				return (CardDatabase != null && CardDatabase.IsOpen) && (CardDatabase.RecordCount > 0);
            }
        }

        #endregion - methods

        #region - events

        /// <summary>
        /// Raised when the <code>TableName</code> property of the <code>CardTemplate</code>
        /// is changed.
        /// </summary>
        [field: NonSerialized]
        public event EventHandler OnTableNameChanged;

        /// <summary>
        /// Raised when the <code>TemplateName</code> property of the <code>CardTemplate</code>
        /// is changed.
        /// </summary>
        [field: NonSerialized]
        public event EventHandler OnTemplateNameChanged;

        /// <summary>
        /// NonSerialized on the event field keeps subscribers out of the object's [Serializable]
        /// form.
        /// </summary>
        [field: NonSerialized]
        public event EventHandler OnDirtyChanged;

        #endregion - events

        #region - IXmlSerialize Interface methods

        public System.Xml.Schema.XmlSchema GetSchema()
        {
            // Returning null is what IXmlSerializable allows when no schema is supplied.
            return null;
        }

        /// <summary>
        /// Generates a <code>CardTemplate</code> object from its XML representation.
        /// </summary>
        /// <param name="reader">The <code>XmlReader</code> 
        /// used to deserialize the object.</param>
        public void ReadXml(XmlReader reader)
        {
            // The full read, including the design.
            DeserializeInternal(reader, false);
        }

        /// <summary>
        /// Generates a <code>CardTemplate</code> object from its XML representation.
        /// </summary>
        /// <param name="reader">The <code>XmlReader</code> 
        /// used to deserialize the object.</param>
        public void DeserializeInternal(XmlReader reader, bool deserializeDataSourcesOnly)
        {
            // find root element name ("template") and its namespace
            object[] roots = this.GetType().GetCustomAttributes(typeof(XmlRootAttribute), false);
            XmlRootAttribute rootAttr = null;

            int i = 0;
            // Takes the first XmlRootAttribute on the type; its element name marks where the read
            // ends.
            while (i < roots.Length && rootAttr == null)
                if (roots[i] is XmlRootAttribute)
                    rootAttr = roots[i] as XmlRootAttribute;
                else
                    i++;

            Debug.Assert(rootAttr != null);
            // The reader must start on the template element, since the id attribute is read from
            // it.
            Debug.Assert(reader.LocalName == rootAttr.ElementName);

            // starting out....
            m_id = new Guid(reader.GetAttribute("id"));

            // Steps past the root start tag into its children.
            bool done = !reader.Read();
            while (!done)
            {
                if (reader.IsStartElement())
                {
                    try
                    {
                        switch (reader.LocalName)
                        {
                            // Each ReadElementContentAs call consumes its whole element and leaves
                            // the reader on the next node, so these cases do not call Read again.
                            case "name":
                                m_tableName = reader.ReadElementContentAsString("name", "http://cardtemplates.example/schema");
                                break;

                            case "template_name":
                                m_templateName = reader.ReadElementContentAsString("template_name", "http://cardtemplates.example/schema");
                                break;
                            case "data_view_name":
                                this._dataViewName = reader.ReadElementContentAsString("data_view_name", "http://cardtemplates.example/schema");
                                break;

                            case "master_template_id":
                                this.MasterTemplateID = reader.ReadElementContentAsLong("master_template_id", "http://cardtemplates.example/schema");
                                break;

                            case "child_template_id_list":
                                DeserializeChildTemplateIDs(reader);
                                break;

                            case "data_sources":
                                this.DataFieldManager.DeserializeDataSources(reader);
                                break;

                            case "fields":
                                this.DataFieldManager.DeserializeFields(reader);
                                break;

                            case "template_design":
                                // Stopping here depends on WriteXml writing data sources and
                                // fields before the design, so both are already read.
                                if (deserializeDataSourcesOnly)
                                {
                                    done = true;
                                }
                                else
                                {
                                    // The design's own namespace: Mono finds the derived object types
                                    // only when it is the serializer's default namespace too.
                                    XmlSerializer xmlSerializer = new XmlSerializer(typeof(AsTemplateDesign), "http://asureid.net/schema");
                                    m_design = xmlSerializer.Deserialize(reader) as AsTemplateDesign;
                                }
                                break;

                            default:
                                // Unknown elements are walked one node at a time, so their
                                // children pass through this switch too.
                                done = !reader.Read();
                                break;
                        }
                    }
                    catch (Exception e)
                    {
                        Debug.Write(e);
                        throw;
                    }
                }
                else
                    done = !reader.Read();

                // Ends on the template end tag or at end of input.
                done = done || ((reader.LocalName == rootAttr.ElementName) && !reader.IsStartElement());
            }

            // A template stored without a name takes the table name.
            if (m_templateName == null || m_templateName.Length == 0)
            {
                m_templateName = String.Copy(m_tableName);
            }
        }

        private void DeserializeChildTemplateIDs(XmlReader reader)
        {
            // An empty list element is stepped over. Otherwise the reader moves to the first
            // child, and each child_template_id is read and consumed until a node with another
            // name, such as the list end tag, is reached.
            if (reader.LocalName == "child_template_id_list" && reader.IsEmptyElement)
            {
                reader.Read();
            }
            else
            {
                reader.Read();
                while (reader.LocalName == "child_template_id")
                {
                    try
                    {
                        this.ChildTemplateIDList.Add(reader.ReadElementContentAsLong("child_template_id", "http://cardtemplates.example/schema"));
                    }
                    catch (Exception e)
                    {
                        Debug.Write(e);
                        throw;
                    }
                }
            }
        }

        /// <summary>
        /// Writes a <code>CardTemplate</code> object to its XML representation.
        /// </summary>
        /// <param name="writer">The <code>XmlWriter</code> used to serialize 
        /// the object.</param>
        public void WriteXml(XmlWriter writer)
        {
            // The xsi and xsd prefixes are declared on the root element.
            writer.WriteAttributeString("xmlns:xsi", "http://www.w3.org/2001/XMLSchema-instance");
            writer.WriteAttributeString("xmlns:xsd", "http://www.w3.org/2001/XMLSchema");

            XmlSerializerNamespaces namespaces = new XmlSerializerNamespaces();
            namespaces.Add("", "http://cardtemplates.example/schema");

            // Elements are written in the order DeserializeInternal expects: scalars, child IDs,
            // data sources, fields, then the design.
            writer.WriteAttributeString("id", m_id.ToString());
           
            XmlUtils.AddTaggedCDATANode(writer, "name", m_tableName);
            XmlUtils.AddTaggedCDATANode(writer, "template_name", m_templateName);
            XmlUtils.AddTaggedCDATANode(writer, "data_view_name", _dataViewName);
            XmlUtils.AddTaggedCDATANode(writer, "master_template_id", MasterTemplateID.ToString());
            SerializeChildTemplateIDs(writer);

            this.DataFieldManager.SerializeDataSources(writer);
            // This is kind of a round about function, unlike a normal XmlSerialize
            // function, the DataFieldManager looks at its internal datafieldlist and serializes it one by one.
            // Thus, we have the potential for when the master template is bound, the DataSource of the child
            // fields should be shared with the DataSource of the master fields.  Therefore we want to set
            // the serialized data so that we distinguish the child fields from the master fields at this point.
            // We do this by setting the TableName.
            foreach (ITemplateField field in this.DataFieldManager)
            {
                // Child fields bound to a master's source still marked "#NEW#TEMPLATE#" are given
                // this template's table name. This marks them apart from the master's fields in
                // the saved data and also changes the live fields.
                if (field.DataSource != null && field.DataSource.TemplateBind && field.TableName.Equals("#NEW#TEMPLATE#"))
                {
                    field.TableName = this.TableName;
                }
            }

            this.DataFieldManager.SerializeFields(writer);

            // As in DeserializeInternal, the design's own namespace.
            XmlSerializer xmlSerializer = new XmlSerializer(typeof(AsTemplateDesign), "http://asureid.net/schema");
            // The namespaces set maps the empty prefix to the template namespace for the design's
            // XML.
            xmlSerializer.Serialize(writer, m_design, namespaces);
        }

        private void SerializeChildTemplateIDs(XmlWriter writer)
        {
            // Written even when empty, so the reader always finds the element.
            writer.WriteStartElement("child_template_id_list", "http://cardtemplates.example/schema");
            foreach(long t in ChildTemplateIDList)
            {
                writer.WriteElementString("child_template_id", t.ToString());
            }
            writer.WriteEndElement();
        }

        #endregion - IXmlSerialize Interface methods

        #region - protected virtual methods

        /// <summary>
        /// Fires the <code>TableNameChanged</code> event. 
        /// </summary>
        protected virtual void TableNameChanged()
        {
            // Raised only when a handler is attached.
            if (OnTableNameChanged != null)
                OnTableNameChanged(this, EventArgs.Empty);
        }

        /// <summary>
        /// Fires the <code>TemplateNameChanged</code> event.
        /// </summary>
        protected virtual void TemplateNameChanged()
        {
            if (OnTemplateNameChanged != null)
                OnTemplateNameChanged(this, EventArgs.Empty);
        }

        protected virtual void DirtyChanged()
        {
            if (OnDirtyChanged != null)
                OnDirtyChanged(this, EventArgs.Empty);
        }



        #endregion

        /// <summary>
        /// Returns the <i>name</i> of the current <code>Template</code> object.
        /// </summary>
        /// <returns>The <i>name</i> of the current object.</returns>
        public override string ToString()
        {
            // Lists and other user interface controls show the template by its name.
            return TemplateName;
        }

        // card template classes
        #region - Card Template Class

        public class Card : ICard
        {
            #region - local variables

            /// <summary>
            /// A new card is CR80, landscape and one-sided until the constructor sets these.
            /// </summary>
            private CardSize _cardSize = CardSize.CR80;
            private Size _customCardSize = Size.Empty;
            private CardOrientation _orientation = CardOrientation.Landscape;
            private CardNumberOfSides _cardNumberOfSides = CardNumberOfSides.OneSide;
            private ITemplate _cardTemplate = null;
            private ICardSide _frontSide = null;
            private ICardSide _backSide = null;


			/// <summary>
			/// Technology objects are added and removed through this list directly, as Open and
			/// FromTemplateDesign do.
			/// </summary>
			private List<ITemplateTechnology> _technologyObjects = new List<ITemplateTechnology>();
            #endregion - local variables

            #region - constructors

            public Card(CardTemplate cardTemplate, CardSize cardSize, CardOrientation cardOrientation, CardNumberOfSides numberOfSides)
            {
                _cardTemplate = cardTemplate;
                _cardSize = cardSize;
                _orientation = cardOrientation;
                _cardNumberOfSides = numberOfSides;
                // Sides start with no panels; callers add them, as the data view constructor does.
                if (numberOfSides == CardNumberOfSides.TwoSides)
                {
                    _frontSide = new CardSide(this, Template.Side.Front);
                    _backSide = new CardSide(this, Template.Side.Back);
                }
                else
                {
                    _frontSide = new CardSide(this, Template.Side.Front);
                }
            }

            #endregion - constructors

            #region - methods

            public List<ITemplateObjectVisual> GetVisualObjects()
            {
                List<ITemplateObjectVisual> visualObjects = new List<ITemplateObjectVisual>();

                // Objects are returned front side first, then back, in panel order.
                foreach (CardSide side in CardSides)
                {
                    foreach (CardPanel panel in side.Panels)
                    {
                        foreach (ITemplateObjectVisual visualObj in panel) visualObjects.Add(visualObj);
                    }
                }
                
                return visualObjects;
            }
            
            #endregion - methods
            
            #region - properties

            public CardSize CardSize
            {
                get { return _cardSize; }
                set { _cardSize = value; }
            }

            /// <summary>
            /// Only used when CardSize is CUSTOM.
            /// </summary>
            public Size CustomCardSize
            {
                get { return this._customCardSize; }
                set { this._customCardSize = value; }
            }

            public CardOrientation Orientation
            {
                get { return _orientation; }
                set { _orientation = value; }
            }

            public CardNumberOfSides CardNumberOfSides
            {
                get { return _cardNumberOfSides; }
                set { _cardNumberOfSides = value; }                
            }

            public ITemplate CardTemplate
            {
                get { return _cardTemplate; }
                set { _cardTemplate = value; }
            }

            public ICardSide FrontSide
            {
                get { return _frontSide; }
                set { _frontSide = value; }
            }

            [XmlIgnore]
            public ReadOnlyCollection<ICardSide> CardSides
            {
                // Builds a new read-only list on every call: front first, then back, skipping
                // sides that are null. XmlIgnore keeps this computed view out of XML.
                get 
                {
                    List<ICardSide> cardSides = new List<ICardSide>();
                    if (_frontSide != null)
                    {
                        cardSides.Add(_frontSide);
                    }
                    
                    if (_backSide != null)
                    {
                        cardSides.Add(_backSide);
                    }

                    return cardSides.AsReadOnly();
                }
            }

            public ICardSide BackSide
            {
                get { return _backSide; }
                set { _backSide = value; }
            }

			public List<ITemplateTechnology> TechnologyObjects
            {
                get { return _technologyObjects; }
            }

            public bool HasMagstripe
            {
                // Only the back side can carry a magstripe.
                get { return (BackSide != null && BackSide.HasMagstripe); }
            }

            public TemplateObjectMagstripe MagstripeObject
            {
                get { return (BackSide == null) ? null : BackSide.MagstripeObject; }
            }

            public bool MirrorFrontToBack { get; set; }

            #endregion - properties

            public DataSource.ImageFormat DefaultImageFormat
            {
                // Always JPG; the setter discards its value.
                get { return DataSource.ImageFormat.JPG; }
                // nothing - necessary because of interface
                set { }
            }

            public DataFieldList TemplateDataFieldList 
            {
                get
                {
                    // Built fresh on each read from the card's visual objects that are data
                    // containers.
                    DataFieldList tmpDataFieldList = new DataFieldList();
                    foreach(ITemplateObjectVisual visualObj in GetVisualObjects())
                    {
                        if (visualObj is ITemplateDataContainer)
                        {
                            tmpDataFieldList.Add(visualObj as ITemplateDataContainer);
                        }
                    }
                    return tmpDataFieldList;
                }
            }
        }

        #endregion - Card Template Class

        #region - Card Side Template Class

        /// <summary>
        /// One face of a card, holding panels, backgrounds and display settings, and answering
        /// lookups across all its panels.
        /// </summary>
        public class CardSide : ICardSide, IDefinableClipPath
        {
            #region - local variables

            private ICard _card = null;
            
            private Side _side = Side.None;
            private CardPanelIndexer _cardPanels = new CardPanelIndexer();

			private List<TemplateObjectBackground> _backgroundObjects = new List<TemplateObjectBackground>();

            /// <summary>
            /// Checked by CardPanel.RenderObjects: Design and Preview trigger the F-panel preview.
            /// </summary>
            private Template.CardMode _displayMode = CardMode.Preview;
            private float _zoomFactor = 1.0f;
            private Point _cardOrigin;
            /// <summary>
            /// Optional override for CardClipPath.
            /// </summary>
            private GraphicsPathDelegate _defineCardClipPath;

            #endregion - local variables

            #region - constructors

            public CardSide(Card card)
            {
                // Side stays None and there are no panels; FromTemplateDesign sets the side
                // afterwards.
                _card = card;
            }

            public CardSide(Card card, Side side)
            {
                _card = card;
                _side = side;
            }


            public CardSide(Card card, Side side, PanelType panelType)
            {
                _card = card;
                _side = side;
                // Starts the side with one panel of the given type.
                _cardPanels.Add(new CardPanel(this, panelType));
            }

            internal CardSide(Card card, Side side, ICardSide cardSideControl)
            {

            }

            #endregion - constructors

            #region - methods

            public ITemplateObjectVisual FindDataObjectByFieldName(string fieldName)
            {
                // Returns the first data container, across panels in order, whose FieldName
                // matches exactly; Equals is case-sensitive here.
                foreach (ITemplateObjectVisual visObj in TemplateObjects)
                {
                    if (visObj is ITemplateDataContainer)
                    {
                        if ((visObj as ITemplateDataContainer).FieldName.Equals(fieldName))
                        {
                            return visObj;
                        }
                    }
                }
                return null;
            }

            public void DrawToGraphics(Graphics gr)
            {
                throw new Exception("The method or operation is not implemented.");
            }

            #endregion - methods

            public CardMode DisplayMode
            {
                get { return this._displayMode; }
                set { this._displayMode = value; }
            }

            #region - properties

            public ICard Card
            {
                get { return _card; }
                set { _card = value; }
            }

            public Side Side
            {
                get { return _side; }
                set { _side = value; }
            }

            public CardPanelIndexer Panels
            {
                get { return _cardPanels; }
            }

			public List<TemplateObjectBackground> BackgroundObjects
            {
                get { return _backgroundObjects; }
                set { _backgroundObjects = value; }
            }


            public TemplateObjectBackground DefaultBackground
            {
                get
                {
                    TemplateObjectBackground defaultBackground = null;
                    // The last background marked as default wins; null when none is marked.
                    foreach (TemplateObjectBackground tBg in _backgroundObjects)
                    {
                        if (tBg.DefaultBackground) defaultBackground = tBg;
                    }

                    return defaultBackground;
                }
            }

            public float ZoomFactor
            {
                get { return _zoomFactor; }
                set { _zoomFactor = value; }
            }


            public bool HasMagstripe
            {
                get { return (MagstripeObject != null); }
            }

            public TemplateObjectMagstripe MagstripeObject
            {
                get
                {
                    // Front sides always report no magstripe. On the back, the first one found in
                    // panel order is returned.
                    if (this.Side == Template.Side.Back)
                    {
                        foreach (CardPanel cardPanel in Panels)
                        {
                            foreach (ITemplateObject templateObject in cardPanel)
                            {
                                if (templateObject is TemplateObjectMagstripe)
                                {
                                    return templateObject as TemplateObjectMagstripe;
                                }
                            }
                        }
                    }
                    return null;
                }
            }

            public TemplateObjectVisionAlignment VisionAlignment
            {
                get
                {
                    // Searches only the first panel, so the side needs at least one panel.
                    foreach (ITemplateObjectVisual tObj in this.Panels[0])
                    {
                        if (tObj is TemplateObjectVisionAlignment)
                        {
                            return tObj as TemplateObjectVisionAlignment;
                        }
                    }
                    return null;
                }
                set
                {
                    // Setting removes the first alignment object in the first panel, if any, then
                    // adds the new one. Setting null just removes it.
                    TemplateObjectVisionAlignment tObj = null;
                    foreach (ITemplateObjectVisual tCurObj in this.Panels[0])
                        if (tCurObj is TemplateObjectVisionAlignment)
                        {
                            tObj = tCurObj as TemplateObjectVisionAlignment;
                            break;
                        }

                    if (tObj != null)
                        this.Panels[0].Remove(tObj);

                    if (value != null)
                        this.Panels[0].Add(value);
                }
            }

            public bool ContainsPrintableObject
            {
                get
                {
                    foreach (ITemplateObjectVisual visualObj in TemplateObjects)
                    {
                        // True as soon as any object is printable.
                        if (!visualObj.NonPrintable)
                            return true;
                    }
                    return false;
                }
            }

            public ReadOnlyCollection<ITemplateObjectVisual> TemplateObjects
            {
                get
                {
                    // A new read-only snapshot of all panels' objects in panel order; later
                    // changes to panels do not show in it.
                    List<ITemplateObjectVisual> templateObjects = new List<ITemplateObjectVisual>(10);
                    foreach (CardPanel panel in Panels)
                    {
                        foreach (ITemplateObjectVisual visualObj in panel)
                        {
                            templateObjects.Add(visualObj);
                        }
                    }
                    return templateObjects.AsReadOnly();
                }
            }

            public Point CardOrigin
            {
                get { return this._cardOrigin; }
                set { this._cardOrigin = value; }
            }

            public Size CardSize
            {
                get
                {
                    // The size is the custom size for CUSTOM cards and the standard size in
                    // document units otherwise. Width and height are swapped when Orientation is
                    // not the enum's default value, so 100 by 60 becomes 60 by 100.
                    Size cardSizeInPixels = (Card.CardSize == Template.CardSize.CUSTOM) ? Card.CustomCardSize : CardSizeInfo.GetCardSizeInDocumentUnits(Card.CardSize);
                    return (Card.Orientation == default(CardOrientation) ? cardSizeInPixels : new Size(cardSizeInPixels.Height, cardSizeInPixels.Width));
                }
            }

            public GraphicsPath CardClipPath
            {
                get
                {
                    // Uses the delegate when set. Otherwise a new rectangle path starting at (0,0)
                    // the size of CardSize is returned; CardOrigin is not used. A new path is
                    // built on each call.
                    if (DefineCardClipPath != null)
                        return DefineCardClipPath();
                    else
                    {
                        GraphicsPath cardClipPath = new GraphicsPath();
                        cardClipPath.AddRectangle(new Rectangle(Point.Empty, this.CardSize));
                        return cardClipPath;
                    }
                }
            }


            #endregion - properties

            public void AddBackground(TemplateObjectBackground bgNew)
            {
                BackgroundObjects.Add(bgNew);
            }

            #region IDefinableClipPath Members

            public GraphicsPathDelegate DefineCardClipPath
            {
                get { return _defineCardClipPath; }
                set { _defineCardClipPath = value; }
            }

            #endregion
        }

        #endregion - Card Side Template Class
        
        #region - Card Panel Template Class

        public class CardPanel : ICardPanel, IEnumerable<ITemplateObjectVisual>
        {
            #region - local variables
            /// <summary>
            /// Objects are kept in the order they were added; that order is the drawing order.
            /// </summary>
            private ICardSide _cardSide = null;
            private PanelType _panelType = PanelType.CYM_PANEL;
            private List<ITemplateObjectVisual> _templateObjects = new List<ITemplateObjectVisual>();

            #endregion - local variables

            #region - constructors

            public CardPanel(ICardSide cardSide, PanelType panelType)
            {
                _cardSide = cardSide;
                _panelType = panelType;
            }

            public CardPanel(ICardSide cardSide, PanelType panelType, List<ITemplateObjectVisual> templateObjects) : this(cardSide, panelType)
            {
                // Copies the objects' references in. Unlike Add, this does not set each object's
                // Panel.
                _templateObjects.AddRange(templateObjects);
            }

            #endregion - constructors

            #region - methods

            public void Add(ITemplateObjectVisual templateObj)
            {
                _templateObjects.Add(templateObj);
                // Each object records the type of the panel it was added to.
                templateObj.Panel = this.PanelType;
            }

            public void Remove(ITemplateObjectVisual templateObj)
            {
                // The object's Panel value is left as it was.
                _templateObjects.Remove(templateObj);
            }

            public bool Contains(ITemplateObjectVisual visualKeyTemplateObj)
            {
                return _templateObjects.Contains(visualKeyTemplateObj);
            }

            #endregion - methods

            public int Count
            {
                get { return _templateObjects.Count; }
            }

            public static void RenderObjects(Printing.CardSideRenderInfo renderInfo, ICardPanel panel, bool RenderText, bool RenderNonText)
            {
                Bitmap bmpTempFPanelImage = null;
                Graphics oldGraphicsContext = renderInfo.GraphicsContext;

                // A non-empty F panel in Design or Preview mode is drawn into a separate ARGB
                // bitmap the size of the clip bounds, by redirecting the render context to it.
                if (panel.PanelType == PanelType.F_PANEL && panel.Count > 0)
                {
                    switch (renderInfo.CardSide.DisplayMode)
                    {
                        case CardMode.Design:
                        case CardMode.Preview:
                            oldGraphicsContext = renderInfo.GraphicsContext;
                            bmpTempFPanelImage = new Bitmap((int)oldGraphicsContext.ClipBounds.Width, (int)oldGraphicsContext.ClipBounds.Height, System.Drawing.Imaging.PixelFormat.Format32bppArgb);
                            Graphics gr = Graphics.FromImage(bmpTempFPanelImage);
                            renderInfo.GraphicsContext = gr;
                            break;
                    }
                }

                foreach (ITemplateObjectVisual to in panel)
                {
                    // Text objects are drawn only when RenderText is set, and all others only when
                    // RenderNonText is set, so the two can be drawn in separate passes.
                    if ((to is TemplateObjectText && RenderText) || (!(to is TemplateObjectText) && RenderNonText))
                    {
                        to.DrawContent(renderInfo);
                    }
                }

                if (panel.PanelType == PanelType.F_PANEL && panel.Count > 0)
                {
                    switch (renderInfo.CardSide.DisplayMode)
                    {
                        case CardMode.Design:
                        case CardMode.Preview:
                            GraphicsUnit unit = oldGraphicsContext.PageUnit;
                            // The bitmap's bounds are taken in the original context's page unit,
                            // so drawing back uses the same units.
                            RectangleF rectBoundsInPixels = bmpTempFPanelImage.GetBounds(ref unit);
                            Rectangle rectDestBoundsInPixels = new Rectangle(new Point((int)rectBoundsInPixels.X, (int)rectBoundsInPixels.Y), rectBoundsInPixels.Size.ToSize());
                            using (Bitmap grayscaleFPanelImage = GetGrayscaleFPanelImage(bmpTempFPanelImage, renderInfo.FpanelPrintMethod))
                            {
                                // The grayscale conversion is drawn onto the original context,
                                // which is then restored and the temporary bitmap disposed.
                                oldGraphicsContext.DrawImage(grayscaleFPanelImage, rectDestBoundsInPixels, rectBoundsInPixels.X, rectBoundsInPixels.Y, rectBoundsInPixels.Width, rectBoundsInPixels.Height, unit);
                            }
                            renderInfo.GraphicsContext = oldGraphicsContext;
                            bmpTempFPanelImage.Dispose();
                            break;
                    }
                }
            }

            public static Bitmap GetGrayscaleFPanelImage(Bitmap thirtyTwoBitBmp, Printing.FpanelPrintMethod fPanelPrintMethod)
            {
                // The caller owns the returned bitmap; RenderObjects disposes it with a using
                // block.
                Bitmap bmpInvertedImage = new Bitmap(thirtyTwoBitBmp.Width, thirtyTwoBitBmp.Height, System.Drawing.Imaging.PixelFormat.Format32bppArgb);

                //Lock both the bitmaps
                System.Drawing.Imaging.BitmapData bmfData = thirtyTwoBitBmp.LockBits(new Rectangle(0, 0, thirtyTwoBitBmp.Width, thirtyTwoBitBmp.Height), System.Drawing.Imaging.ImageLockMode.ReadOnly, thirtyTwoBitBmp.PixelFormat);
                System.Drawing.Imaging.BitmapData bmifData = bmpInvertedImage.LockBits(new Rectangle(0, 0, bmpInvertedImage.Width, bmpInvertedImage.Height), System.Drawing.Imaging.ImageLockMode.ReadWrite, System.Drawing.Imaging.PixelFormat.Format32bppArgb);

                for (int i = 0; i < bmifData.Width; i++)
                {
                    for (int row = 0; row < bmifData.Height; row++)
                    {
                        // Offsets assume four bytes per pixel, which fits the 32-bit ARGB bitmaps
                        // RenderObjects creates.
                        int offset = row * bmfData.Stride + (i << 2);
                        int pixel = System.Runtime.InteropServices.Marshal.ReadInt32(bmfData.Scan0, offset);
                        // Masking with a long value widens the int before the shift, so alpha
                        // comes out as 0 to 255 even when the int is negative.
                        byte alpha = (byte)((pixel & 0xFF000000L) >> 24);
                        byte red = (byte)((pixel & 0xFF0000) >> 16);
                        byte green = (byte)((pixel & 0xFF00) >> 8);
                        byte blue = (byte)(pixel & 0xFF);
                        // The sum is at most 765, so the average fits in a byte. For example,
                        // (90,90,90) averages 90.
                        byte totalColorValue = (byte)((red + blue + green) / 3);

                        if (alpha == 0)
                        {
                            // Fully transparent pixels stay transparent.
                            System.Runtime.InteropServices.Marshal.WriteInt32(bmifData.Scan0, offset, Color.Transparent.ToArgb());
                        }
                        else if (totalColorValue > FPANEL_GRAYSCALE_PREVIEW_THRESHOLD)
                        {
                            byte tempColor = (byte)(255 - totalColorValue);
                            // Light pixels become half-transparent blue with the value inverted.
                            // Average 90 gives 165, so red and green are 101 and blue 165. Average
                            // 200 gives 55; since that is 64 or less, red and green are 0 and blue
                            // 55.
                            System.Runtime.InteropServices.Marshal.WriteInt32(bmifData.Scan0, offset, Color.FromArgb(128, tempColor > 64 ? tempColor - 64 : 0, tempColor > 64 ? tempColor - 64 : 0, (int)tempColor).ToArgb());
                        }
                        else
                        {
                            // Dark pixels at or below the threshold all become the same
                            // half-transparent light blue.
                            System.Runtime.InteropServices.Marshal.WriteInt32(bmifData.Scan0, offset, Color.FromArgb(128, 159, 194, 255).ToArgb());
                        }
                    }
                }
                bmpInvertedImage.UnlockBits(bmifData);
                thirtyTwoBitBmp.UnlockBits(bmfData);
                
                return bmpInvertedImage;
            }

            #region IEnumerator<ITemplateObjectVisual> Members

            public IEnumerator<ITemplateObjectVisual> GetEnumerator()
            {
                // Enumerates the list directly, so adding or removing objects during a foreach
                // throws InvalidOperationException.
                return _templateObjects.GetEnumerator();
            }

            #endregion

            #region IEnumerable Members

            IEnumerator IEnumerable.GetEnumerator()
            {
                return _templateObjects.GetEnumerator();
            }

            #endregion

            #region - properties

            public ICardSide CardSide
            {
                get { return _cardSide; }
                set { _cardSide = value; }
            }

            public PanelType PanelType
            {
                get { return _panelType; }
                // Changing this does not update Panel on objects already added.
                set { _panelType = value; }
            }


            #endregion - properties

        }

        #endregion - Card Panel Template Class

    }
}
