/*
 * A list cell for one legend building. Init caches the child widgets by name. ChangeIndexID only
 * renames the cell and refreshes its index texts. UpdateDataByCfg fills the cell from the
 * LegendBuilding_Config for a given id: the two required items' names, icons and counts, the cost
 * shown in units of ten thousand, and the frame sprite from altas_Legend. It also queues a texture
 * download whose callback turns the texture into the button's sprite. ChangeIndexID never calls
 * UpdateDataByCfg, so the content appears only after an explicit UpdateDataByCfg call.
 */
using UnityEngine.UI;
using UnityEngine;
using ILRuntime.Runtime;


namespace HotFix_Project
{
    /// <summary>
    /// 传说建筑Item，挂到ItemLegend上的脚本
    /// </summary>
    public class ItemLegend : ItemBase
    {
        public Image img_iconbg;//背景图
        /// <summary>
        /// Its Image component later receives the sprite built from the downloaded texture.
        /// </summary>
        public Button img_icon;//小地图按钮
        public Text text_name;//名字

        public Text text_daojuinfoone;
        public Text text_daojuinfotwo;
        public Text text_daojusumone;
        public Text text_daojusumtwo;

        public Button btn_select;

        public Text text_goumai;

        public Image img_daojuone;
        public Image img_daojutwo;

        public int CrtLegendID;

        public override void Init()
        {
            base.Init();
            img_daojuone = trs.Find("img_daojuone").GetComponent<Image>();
            img_daojutwo = trs.Find("img_daojutwo").GetComponent<Image>();
            img_iconbg = trs.Find("img_iconbg").GetComponent<Image>();
            img_icon = trs.Find("img_icon").GetComponent<Button>();

            text_name = trs.Find("text_name").GetComponent<Text>();
            text_daojuinfoone = trs.Find("text_daojuinfoone").GetComponent<Text>();
            text_daojuinfotwo = trs.Find("text_daojuinfotwo").GetComponent<Text>();
            text_daojusumone = trs.Find("text_daojusumone").GetComponent<Text>();
            text_daojusumtwo = trs.Find("text_daojusumtwo").GetComponent<Text>();

            btn_select = trs.Find("btn_select").GetComponent<Button>();

            text_goumai = trs.Find("text_goumai").GetComponent<Text>();
        }

        //更新刷新index显示
        public override void ChangeIndexID(int _index)
        {
            Debug.Log("Legend_Index: " + _index);
            index = _index;

            trs.name = index.ToString();
            text_count.text = index.ToString();
            // This method does not read listID, so id keeps whatever value it had before and is
            // shown as is.
            text_id.text = "id:" + id;
            RefreshImgs();
        }

        /// <summary>
        /// 更新显示
        /// </summary>
        /// <param name="id"></param>
        public void UpdateDataByCfg(int id)
        {
            LegendBuilding_Config configdata = ManagerBase<XmlManager>.instance.GetConfigData<LegendBuilding_Config>(id);

            // The held count is always written as 0 against the required count, for example "0/3"
            // with each part wrapped in its own rich-text color tag.
            text_daojusumone.text = "<color=#5C0E09>" + 0 + "</color>" + "<color=#0ACC00>/" + configdata.item1_Num + "</color>";
            text_daojusumtwo.text = "<color=#5C0E09>" + 0 + "</color>" + "<color=#0ACC00>/" + configdata.item2_Num + "</color>";

            // cost is divided by 10000 and converted with ToInt32 before the 万 suffix is added;
            // for example, a cost of 120000 shows 12.
            string gold = "<color=#85550B>" + (configdata.cost / 10000).ToInt32() + "</color>" + "万";
            text_goumai.text = gold.ToString();


            LegendBuilding_Config legendcon = ManagerBase<XmlManager>.instance.GetConfigData<LegendBuilding_Config>(id);
            // The loop body does not use i, so every pass writes the same name and icon. When
            // item1_Id is 0 or less, the text and image keep their previous values.
            for (int i = 0; i < legendcon.item1_Id; i++)
            {
                Items_Config itemCon = ManagerBase<XmlManager>.instance.GetConfigData<Items_Config>(legendcon.item1_Id);

                text_daojuinfoone.text = itemCon.name;
                ManagerBase<SpriteManager>.instance.SetImgSprite(img_daojuone, Enum_Altas.altas_Item.ToString(), itemCon.iconName);
            }
            // This loop works the same way for the second item: its count comes from item2_Id, and
            // it writes nothing when item2_Id is 0 or less.
            for (int i = 0; i < legendcon.item2_Id; i++)
            {
                Items_Config itemCon = ManagerBase<XmlManager>.instance.GetConfigData<Items_Config>(legendcon.item2_Id);

                text_daojuinfotwo.text = itemCon.name;
                ManagerBase<SpriteManager>.instance.SetImgSprite(img_daojutwo, Enum_Altas.altas_Item.ToString(), itemCon.iconName);
            }


            {
                // The button's Image is captured before the download starts, so the callback
                // writes into this cell even though it runs later.
                Image imgBtn = img_icon.GetComponent<Image>(); 
                ManagerBase<DownLoadManager>.instance.AddDown(legendcon.img, Enum_abType.Texture, (objects) =>
                {
                    Debug.Log("11111111111111111111111111111111111111111111");

                    // The first loaded object is expected to be a Texture2D. The sprite covers the
                    // whole texture, with its pivot at the bottom-left corner because Vector2.zero
                    // is passed.
                    Texture2D texture2D = objects[0] as Texture2D;
                    Sprite sp = Sprite.Create(texture2D, new Rect(0, 0, texture2D.width, texture2D.height), Vector2.zero);
                    if (sp != null)
                        imgBtn.sprite = sp;
                });
            }

            ManagerBase<SpriteManager>.instance.SetImgSprite(img_iconbg, Enum_Altas.altas_Legend.ToString(), legendcon.frameImg);
        }
    }
}
