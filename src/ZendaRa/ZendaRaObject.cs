/*
 * Base for purchasable items: virtual properties for gold, diamond and ad costs, the IAP id, ad
 * progress, ad privacy and object type. Each returns 0, null or false unless a subclass overrides
 * it.
 */
using ZendaRa;

namespace ZendaRa
{
    public class ZendaRaObject
    {
        //Product
        public virtual int GoldNeed
        {
            get;
        }

        public virtual int DiamondNeed
        {
            get;
        }

        public virtual int AdsNeed
        {
            get;
        }

        //IAP
        public virtual string IapProductId 
        { 
            get;
        }

        //Shared
        public virtual int AdsFinished
        { 
            get;
            set;
        }

        public virtual bool PrivateAds 
        { 
            get;
        }

        // GameStatsMachine
        public virtual ZendaRaObjectType ObjectType 
        { 
            get;
        }
    }
}
