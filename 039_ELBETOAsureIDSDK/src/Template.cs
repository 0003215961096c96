/*
 * Represents one card template for SDK callers and wraps the CardTemplate that does the work. A
 * template is loaded either by name from the Asure ID database or from raw template bytes. Static
 * members import, delete and list templates in the database; instance members export, rename and
 * delete the loaded template and read objects from its first card. Each constructor that succeeds
 * also builds a CardManager around the new instance. The name constructor and GetNames require
 * LicenseManager.LicenseValid, but the byte-array constructor and LoadTemplateFromFile do not
 * check it.
 */
using System;
using System.Collections.Generic;
using ELBETO.AsureID.Template;
using ELBETO.AsureID.SDK.iClassSe;
using System.IO;

namespace ELBETO.AsureID.SDK
{
    public class Template
    {
        /// <summary>
        /// These descriptive properties are set only by the name constructor. A template built from
        /// bytes leaves them at their defaults, so Name is null.
        /// </summary>
        public string Name { get; private set; }
        public CardOrientation CardOrientation { get; private set; }
        public CardSides CardSides { get; private set; }
        public CardSize CardSize { get; private set; }
        public CardTechnology CardTechnology { get; private set; }

        public string CreatedBy { get; private set; }
        public DateTime CreatedDateTime { get; private set; }

        /// <summary>
        /// Reads through CardTemplate, so it throws if DataFieldManager or KeyField is null.
        /// </summary>
        public string KeyFieldName
        {
            get { return CardTemplate.DataFieldManager.KeyField.Name; }
        }

        internal CardTemplate CardTemplate { get; private set; }
        internal CardManager CardManager { get; private set; }
        

        /// <summary>
        /// Opens the database before the lookup. Each enum is converted by name through ToString
        /// and Enum.Parse, so a stored value whose name is missing from the SDK enum throws
        /// ArgumentException.
        /// </summary>
        public Template(string templateName)
        {
            if (LicenseManager.LicenseValid)
            {
                AppData.DA.Database.Open();
                AppData.Template template = AppData.DA.Template.GetByName(templateName);
                if (template != null)
                {

                    Name = template.Name;
                    CardOrientation = (CardOrientation)Enum.Parse(typeof(CardOrientation), template.CardOrientation.ToString());
                    CardSides = (CardSides)Enum.Parse(typeof(CardSides), template.CardSide.ToString());
                    CardSize = (CardSize)Enum.Parse(typeof(CardSize), template.CardSize.ToString());
                    CardTechnology = (CardTechnology)Enum.Parse(typeof(CardTechnology), template.CardTechnology.ToString());

                    CreatedBy = template.CreateBy;
                    CreatedDateTime = template.CreateDateTime;

                    CardTemplate = CardTemplate.Open(templateName, true);

                    this.CardManager = new CardManager(this);
                }
                else
                {
                    throw new Exception("Invalid Template Name");
                }
            }
            else
            {
                throw new Exception("Invalid Asure ID SDK License");
            }
        }

        /// <summary>
        /// Opens the bytes with three fixed flags and makes no license or database check.
        /// </summary>
        public Template(byte [] templateData)
        {
            CardTemplate = CardTemplate.Open(templateData, false, false, true);
            CardManager = new CardManager(this);
        }

        /// <summary>
        /// The whole file is read into memory; the length is cast to int, so only files under 2 GB
        /// are read in full.
        /// </summary>
        public static Template LoadTemplateFromFile(string filePath)
        {
            FileStream fs = new FileStream(filePath, FileMode.Open, FileAccess.Read);
            BinaryReader reader = new BinaryReader(fs);
            byte[] templateData = null;

            templateData = reader.ReadBytes((int)fs.Length);

            reader.Close();
            reader.Dispose();

            fs.Close();
            fs.Dispose();

            return new Template(templateData);
        }

        /// <summary>
        /// FileMode.Open makes a missing file throw; the stream is closed when the import returns.
        /// </summary>
        public static void Import(string filePath)
        {
            using (FileStream fileStream = File.Open(filePath, FileMode.Open))
            {
                Import(fileStream);
            } 
        }

        /// <summary>
        /// The shorter overloads all reach the five-argument Import with removeRecordID and
        /// openDataSourceOnly false. A null or empty templateName keeps the name stored in the
        /// stream.
        /// </summary>
        public static void Import(Stream s)
        {
            Import(s, null, false, false, false);
        }
        public static void Import(Stream s, bool overwriteTemplate)
        {
            Import(s, null, false, false, overwriteTemplate);
        }
        public static void Import(Stream s, string templateName)
        {
            Import(s, templateName, false, false, false);
        }
        public static void Import(Stream s, string templateName, bool overwriteTemplate)
        {
            Import(s, templateName, false, false, overwriteTemplate);
        }
        public static void Import(Stream s, string templateName, bool removeRecordID, bool openDataSourceOnly, bool overwriteTemplate)
        {
            // The existing template is deleted after the stream is imported and before Save. If
            // Save then throws, the old template is already gone.
            CardTemplate template = CardTemplate.Import(s, removeRecordID, openDataSourceOnly);
            if (!String.IsNullOrEmpty(templateName))
            {
                template.TemplateName = templateName;
            }
            // Without overwriteTemplate, an existing template of the same name is left in place
            // and Save is still called.
            if (overwriteTemplate)
            {
                // The delete runs only when the name exists and the template also opens.
                if (CardTemplate.TemplateNameExists(template.TemplateName))
                {
                    CardTemplate chkTemplate = CardTemplate.Open(template.TemplateName);
                    if (chkTemplate != null)
                    {
                        Delete(template.TemplateName);
                    }
                }
            }
            template.Save();
        }

        public void Export(string filePath)
        {
            Export(filePath, false);
        }
        public void Export(string filePath, bool overWrite)
        {
            if (CardTemplate == null)
                throw new Exception("CardTemplate object cannot be null, ensure the template exists in the Asure ID database.");

            if (!overWrite && File.Exists(filePath))
                throw new IOException("Template file already exists. Specify a unique name or use overloaded Export method to allow overwriting existing file");

            // FileMode.Create truncates an existing file, so the overWrite check above is what
            // keeps an existing file.
            using (FileStream fileStream = File.Open(filePath, FileMode.Create))
            {   
                CardTemplate.Export(fileStream);
            }
        }
        /// <summary>
        /// Renaming to the current name does nothing. A name already in use throws before
        /// CardTemplate.Rename runs.
        /// </summary>
        public void Rename(string newTemplateName)
        {
            if (this.CardTemplate.TemplateName == newTemplateName)
            {
                return;
            }
            else if (CardTemplate.TemplateNameExists(newTemplateName))
            {
                throw new Exception("The new template named is already in use.");
            }
            else
            {
                if (this.CardTemplate == null)
                {
                    return;
                }
                CardTemplate.Rename(newTemplateName);
            }
        }

        /// <summary>
        /// Looks the record up by Name, which is null for a template built from bytes. After the
        /// record is removed, the card record table is dropped if it exists. Errors while dropping
        /// it are swallowed, so the method still returns true. If the first delete fails, the
        /// delete is tried once more and that result is returned.
        /// </summary>
        public bool Delete()
        {
            AppData.Template template = AppData.DA.Template.GetByName(Name);
            if (null == template)
                return false;

            if (AppData.DA.Template.Delete(template.TemplateID))
            {
                if (this.CardTemplate.DataFieldManager != null)
                {
                    try
                    {
                        CardData.CardDatabase cardDB = new ELBETO.AsureID.CardData.CardDatabase(this.CardTemplate.TableName, this.CardTemplate.DataFieldManager);
                        if (cardDB.CardRecordTableExits())
                        {
                            cardDB.RemoveCardRecordTable();
                        }
                    }
                    catch { }
                }
                return true;

            }
            else
                return AppData.DA.Template.Delete(template.TemplateID);
        }
        /// <summary>
        /// Takes the same steps as the instance Delete, but opens the CardTemplate by name before
        /// checking for a record, so the template is opened even when no record exists.
        /// </summary>
        public static bool Delete(string templateName)
        {
            AppData.Template template = AppData.DA.Template.GetByName(templateName);
            CardTemplate cardTemplate = CardTemplate.Open(templateName);
            
            if (null == template)
                return false;

            if (AppData.DA.Template.Delete(template.TemplateID))
            {
                if (cardTemplate.DataFieldManager != null)
                {
                    try
                    {
                        CardData.CardDatabase cardDB = new ELBETO.AsureID.CardData.CardDatabase(cardTemplate.TableName, cardTemplate.DataFieldManager);
                        if (cardDB.CardRecordTableExits())
                        {
                            cardDB.RemoveCardRecordTable();
                        }
                    }
                    catch { }
                }
                return true;

            }
            else
                return AppData.DA.Template.Delete(template.TemplateID);

        }
        /// <summary>
        /// Returns names in the order GetList supplies them; nothing is sorted here.
        /// </summary>
        public static List<string> GetNames()
        {
            List<string> names = new List<string>();
            if (LicenseManager.LicenseValid)
            {
                List<AppData.Template> templates = null;
                AppData.DA.Database.Open();
                templates = AppData.DA.Template.GetList();
                
                foreach (AppData.Template template in templates)
                {
                    names.Add(template.Name);
                }
                return names;
            }
            else
            {
                throw new Exception("Invalid Asure ID SDK License");
            }

        }

        /// <summary>
        /// Adds one printer dock command per active application ID, across every technology object
        /// on the first card. The same command can appear more than once.
        /// </summary>
        public IList<PrinterDockCommandType> GetTechDockCommandsUsed()
        {
            List<PrinterDockCommandType> dockCmds = new List<PrinterDockCommandType>(1);

            foreach (ELBETO.AsureID.Template.ITemplateTechnology tech in CardTemplate.Cards[0].TechnologyObjects)
            {
                foreach (uint appId in tech.ActiveApplicationIDs)
                {
                    dockCmds.Add(tech.GetApplicationPrinterDockCommand(appId));
                }
            }

            return dockCmds;
        }

        /// <summary>
        /// Like GetTechDockCommandsUsed, this reads only Cards[0].
        /// </summary>
        public IList<ITemplateObjectVisual> GetVisualTemplateObjects()
        {
            return CardTemplate.Cards[0].GetVisualObjects();
        }
    }

   
}
