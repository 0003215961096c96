/*
 * Models a Picopass card command as an ASN.1 CHOICE among six alternatives: select, read block,
 * read four blocks, read check, mutual auth and write block. Each alternative has its own context
 * tag from 0 to 5, which lets the coder tell them apart on the wire. Every setter routes to a
 * select method. That method stores the value, marks its own flag true and clears the other five
 * flags, so after any select exactly one alternative is selected; before the first select, none
 * is. Selecting another alternative does not clear the earlier values, which stay readable through
 * their getters.
 */
namespace ELBETO.SecureIssuance.SymeNia.ASN1
{
    using org.bn.attributes;
    using org.bn.attributes.constraints;
    using org.bn;
    using org.bn.coders;
    using org.bn.types;
    
    
    [ASN1PreparedElement]
    [ASN1Choice(Name="SamCommandCardApiPicopass")]
    public class SamCommandCardApiPicopass : IASN1PreparedElement
    {
        
        /// <summary>
        /// Each alternative pairs a value field with a _selected flag. The value may be stale when
        /// its flag is false.
        /// </summary>
        private SamCommandCardApiPicopassSelect samCommandCardApiPicopassSelect_;
        
        private bool samCommandCardApiPicopassSelect_selected = false;
        
        private SamCommandCardApiPicopassReadBlock samCommandCardApiPicopassReadBlock_;
        
        private bool samCommandCardApiPicopassReadBlock_selected = false;
        
        /// <summary>
        /// Uses the same SamCommandCardApiPicopassReadBlock type as the read-block alternative.
        /// Only the tag (2 versus 1) and the selected flag distinguish a four-block read.
        /// </summary>
        private SamCommandCardApiPicopassReadBlock samCommandCardApiPicopassRead4Block_;
        
        private bool samCommandCardApiPicopassRead4Block_selected = false;
        
        private SamCommandCardApiPicopassReadCheck samCommandCardApiPicopassReadCheck_;
        
        private bool samCommandCardApiPicopassReadCheck_selected = false;
        
        private SamCommandCardApiPicopassMutualAuth samCommandCardApiPicopassMutualAuth_;
        
        private bool samCommandCardApiPicopassMutualAuth_selected = false;
        
        private SamCommandCardApiPicopassWriteBlock samCommandCardApiPicopassWriteBlock_;
        
        private bool samCommandCardApiPicopassWriteBlock_selected = false;
        
        /// <summary>
        /// Tag 0 identifies this alternative. IsOptional=false here describes the alternative
        /// itself, but in a CHOICE only the selected one is encoded.
        /// </summary>
        [ASN1Element(Name="samCommandCardApiPicopassSelect", IsOptional=false, HasTag=true, Tag=0, HasDefaultValue=false)]
        public SamCommandCardApiPicopassSelect SamCommandCardApiPicopassSelect
        {
            get
            {
                return this.samCommandCardApiPicopassSelect_;
            }
            // The setter goes through selectSamCommandCardApiPicopassSelect, so assigning the
            // property also switches the choice to this alternative and deselects the others.
            set
            {
                this.selectSamCommandCardApiPicopassSelect(value);
            }
        }
        
        [ASN1Element(Name="samCommandCardApiPicopassReadBlock", IsOptional=false, HasTag=true, Tag=1, HasDefaultValue=false)]
        public SamCommandCardApiPicopassReadBlock SamCommandCardApiPicopassReadBlock
        {
            get
            {
                return this.samCommandCardApiPicopassReadBlock_;
            }
            set
            {
                this.selectSamCommandCardApiPicopassReadBlock(value);
            }
        }
        
        /// <summary>
        /// Tag 2 must stay different from tag 1, because both alternatives share one element type
        /// and the tag alone marks which one a message carries.
        /// </summary>
        [ASN1Element(Name="samCommandCardApiPicopassRead4Block", IsOptional=false, HasTag=true, Tag=2, HasDefaultValue=false)]
        public SamCommandCardApiPicopassReadBlock SamCommandCardApiPicopassRead4Block
        {
            get
            {
                return this.samCommandCardApiPicopassRead4Block_;
            }
            set
            {
                this.selectSamCommandCardApiPicopassRead4Block(value);
            }
        }
        
        [ASN1Element(Name="samCommandCardApiPicopassReadCheck", IsOptional=false, HasTag=true, Tag=3, HasDefaultValue=false)]
        public SamCommandCardApiPicopassReadCheck SamCommandCardApiPicopassReadCheck
        {
            get
            {
                return this.samCommandCardApiPicopassReadCheck_;
            }
            set
            {
                this.selectSamCommandCardApiPicopassReadCheck(value);
            }
        }
        
        [ASN1Element(Name="samCommandCardApiPicopassMutualAuth", IsOptional=false, HasTag=true, Tag=4, HasDefaultValue=false)]
        public SamCommandCardApiPicopassMutualAuth SamCommandCardApiPicopassMutualAuth
        {
            get
            {
                return this.samCommandCardApiPicopassMutualAuth_;
            }
            set
            {
                this.selectSamCommandCardApiPicopassMutualAuth(value);
            }
        }
        
        [ASN1Element(Name="samCommandCardApiPicopassWriteBlock", IsOptional=false, HasTag=true, Tag=5, HasDefaultValue=false)]
        public SamCommandCardApiPicopassWriteBlock SamCommandCardApiPicopassWriteBlock
        {
            get
            {
                return this.samCommandCardApiPicopassWriteBlock_;
            }
            set
            {
                this.selectSamCommandCardApiPicopassWriteBlock(value);
            }
        }

        /// <summary>
        /// Reflects only the most recent select call. After, for example,
        /// selectSamCommandCardApiPicopassWriteBlock, this returns false even though
        /// samCommandCardApiPicopassSelect_ still holds its old value.
        /// </summary>
        public bool isSamCommandCardApiPicopassSelectSelected()
        {
            return this.samCommandCardApiPicopassSelect_selected;
        }

        /// <summary>
        /// Assigning null still marks this alternative selected, because the flag is set regardless
        /// of the argument.
        /// </summary>
        public void selectSamCommandCardApiPicopassSelect(SamCommandCardApiPicopassSelect val)
        {
            this.samCommandCardApiPicopassSelect_ = val;
            this.samCommandCardApiPicopassSelect_selected = true;
            this.samCommandCardApiPicopassReadBlock_selected = false;
            this.samCommandCardApiPicopassRead4Block_selected = false;
            this.samCommandCardApiPicopassReadCheck_selected = false;
            this.samCommandCardApiPicopassMutualAuth_selected = false;
            this.samCommandCardApiPicopassWriteBlock_selected = false;
        }

        public bool isSamCommandCardApiPicopassReadBlockSelected()
        {
            return this.samCommandCardApiPicopassReadBlock_selected;
        }

        /// <summary>
        /// Same pattern as the other select methods: store, set own flag, clear the five others.
        /// Adding a new alternative means clearing its flag in every select method and clearing all
        /// existing flags in its own.
        /// </summary>
        public void selectSamCommandCardApiPicopassReadBlock(SamCommandCardApiPicopassReadBlock val)
        {
            this.samCommandCardApiPicopassReadBlock_ = val;
            this.samCommandCardApiPicopassReadBlock_selected = true;
            this.samCommandCardApiPicopassSelect_selected = false;
            this.samCommandCardApiPicopassRead4Block_selected = false;
            this.samCommandCardApiPicopassReadCheck_selected = false;
            this.samCommandCardApiPicopassMutualAuth_selected = false;
            this.samCommandCardApiPicopassWriteBlock_selected = false;
        }

        public bool isSamCommandCardApiPicopassRead4BlockSelected()
        {
            return this.samCommandCardApiPicopassRead4Block_selected;
        }

        /// <summary>
        /// Stores into the Read4Block field, not the ReadBlock field, even though the argument type
        /// is the same. This keeps the two alternatives' values separate.
        /// </summary>
        public void selectSamCommandCardApiPicopassRead4Block(SamCommandCardApiPicopassReadBlock val)
        {
            this.samCommandCardApiPicopassRead4Block_ = val;
            this.samCommandCardApiPicopassRead4Block_selected = true;
            this.samCommandCardApiPicopassSelect_selected = false;
            this.samCommandCardApiPicopassReadBlock_selected = false;
            this.samCommandCardApiPicopassReadCheck_selected = false;
            this.samCommandCardApiPicopassMutualAuth_selected = false;
            this.samCommandCardApiPicopassWriteBlock_selected = false;
        }

        public bool isSamCommandCardApiPicopassReadCheckSelected()
        {
            return this.samCommandCardApiPicopassReadCheck_selected;
        }

        /// <summary>
        /// Clears the select, read-block, read-four-block, mutual-auth and write-block flags so
        /// that read check is the only selection.
        /// </summary>
        public void selectSamCommandCardApiPicopassReadCheck(SamCommandCardApiPicopassReadCheck val)
        {
            this.samCommandCardApiPicopassReadCheck_ = val;
            this.samCommandCardApiPicopassReadCheck_selected = true;
            this.samCommandCardApiPicopassSelect_selected = false;
            this.samCommandCardApiPicopassReadBlock_selected = false;
            this.samCommandCardApiPicopassRead4Block_selected = false;
            this.samCommandCardApiPicopassMutualAuth_selected = false;
            this.samCommandCardApiPicopassWriteBlock_selected = false;
        }

        public bool isSamCommandCardApiPicopassMutualAuthSelected()
        {
            return this.samCommandCardApiPicopassMutualAuth_selected;
        }

        /// <summary>
        /// Order within the method does not matter, since the method only writes fields and reads
        /// none.
        /// </summary>
        public void selectSamCommandCardApiPicopassMutualAuth(SamCommandCardApiPicopassMutualAuth val)
        {
            this.samCommandCardApiPicopassMutualAuth_ = val;
            this.samCommandCardApiPicopassMutualAuth_selected = true;
            this.samCommandCardApiPicopassSelect_selected = false;
            this.samCommandCardApiPicopassReadBlock_selected = false;
            this.samCommandCardApiPicopassRead4Block_selected = false;
            this.samCommandCardApiPicopassReadCheck_selected = false;
            this.samCommandCardApiPicopassWriteBlock_selected = false;
        }

        public bool isSamCommandCardApiPicopassWriteBlockSelected()
        {
            return this.samCommandCardApiPicopassWriteBlock_selected;
        }

        /// <summary>
        /// The last of the six select methods. Like the others, it leaves the other alternatives'
        /// value fields untouched.
        /// </summary>
        public void selectSamCommandCardApiPicopassWriteBlock(SamCommandCardApiPicopassWriteBlock val)
        {
            this.samCommandCardApiPicopassWriteBlock_ = val;
            this.samCommandCardApiPicopassWriteBlock_selected = true;
            this.samCommandCardApiPicopassSelect_selected = false;
            this.samCommandCardApiPicopassReadBlock_selected = false;
            this.samCommandCardApiPicopassRead4Block_selected = false;
            this.samCommandCardApiPicopassReadCheck_selected = false;
            this.samCommandCardApiPicopassMutualAuth_selected = false;
        }
        
        /// <summary>
        /// Empty: a CHOICE has no defaults to fill, and no alternative is selected until a select
        /// method or setter runs.
        /// </summary>
        public void initWithDefaults()
        {
        }
        
        public IASN1PreparedElementData PreparedData
        {
            get
            {
                return preparedData;
            }
        }
        
        /// <summary>
        /// Built once per type and shared through PreparedData.
        /// </summary>
        private static IASN1PreparedElementData preparedData = CoderFactory.getInstance().newPreparedElementData(typeof(SamCommandCardApiPicopass));
    }
}
