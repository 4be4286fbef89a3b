/*
 * Fills one row of a ranking list. Init looks up the row's image and text children under the
 * inherited trs transform. ChangeIndexID renames the row and updates its inherited index labels.
 * UpdateDataByCfg writes the name and power number from PowerCfg, then picks the rank badge, frame
 * and overlay by rank. Init must run before the other two methods, because they write through the
 * fields it fills, and every sprite is taken from the rank atlas by sprite name through
 * SpriteManager.
 */
using UnityEngine;
using UnityEngine.UI;
using static HotFix_Project.UIRankPanelCtrl;

namespace HotFix_Project
{
    public class ItemRank:ItemBase
    {
        public Image img_frame_name_top3;
        /// <summary>
        /// Overlay that UpdateDataByCfg hides on every call and shows only when the name argument
        /// equals the name literal checked in each rank branch.
        /// </summary>
        public Image img_frame_name_topzhezao;
        public Image img_rankId;
        public Text text_rankName;
        public Text text_rankNum;
        public Text txt_rankId;
        /// <summary>
        /// Source of the shown name and power value: UpdateDataByCfg reads powCfg.name and zhanLi
        /// from it, so it must be assigned before that call or the call throws a
        /// NullReferenceException.
        /// </summary>
        public RankModel PowerCfg;
        public override void Init()
        {
            base.Init();
            // Every lookup here goes through the inherited trs, and each child name must exist
            // under it: Transform.Find returns null for a missing name, and the GetComponent call
            // on that null then throws.
            img_frame_name_top3 = trs.Find("img_frame_name_top3").GetComponent<Image>();
            img_frame_name_topzhezao = trs.Find("img_frame_name_topzhezao").GetComponent<Image>();

            img_rankId = trs.Find("img_rankId").GetComponent<Image>();
            text_rankName = trs.Find("text_rankName").GetComponent<Text>();
            text_rankNum = trs.Find("text_rankNum").GetComponent<Text>();
            txt_rankId = trs.Find("txt_rankId").GetComponent<Text>();
        }
        /// <summary>
        /// Stores the new index, renames the row's GameObject to it, writes the inherited count and
        /// id labels, then calls the inherited RefreshImgs; for example _index 7 names the object
        /// "7" and sets the count label to "7".
        /// </summary>
        public override void ChangeIndexID(int _index)
        {
            Debug.Log("Rank_Index: " + _index);
            index = _index;
            trs.name = index.ToString();
            text_count.text = index.ToString();
            text_id.text = "id:" + id;
            RefreshImgs();
        }




        /// <summary>
        /// Hides an inherited transform member with a plain auto-property that nothing in this
        /// class assigns; this class reaches its children through trs instead.
        /// </summary>
        public new Transform transform
        {
            get;
            set;
        }
       
        /// <summary>
        /// Rank 1 uses Rank_img_1 with Rank_img_frame_2, ranks 2 and 3 use Rank_img_2 with
        /// Rank_img_frame_2, and ranks 4 to 9 use Rank_img_3 with Rank_img_frame_3. A name match
        /// switches the frame to Rank_img_frame_3 and shows the overlay. The name argument is used
        /// only for that match, while the shown name comes from PowerCfg. Ranks below 1 or above 9
        /// get only the two texts and the hidden overlay, and their badge and label keep whatever a
        /// previous call left.
        /// </summary>
        public void UpdateDataByCfg(int rank,string  name)
        {
            text_rankName.text = PowerCfg.powCfg.name;
            text_rankNum.text = PowerCfg.zhanLi.ToString();
            // Reset before the branches, so a row that showed the overlay earlier loses it unless
            // the name matches again on this call.
            img_frame_name_topzhezao.gameObject.SetActive(false);

            if (rank == 1)
            {
                SpriteManager.instance.SetImgSprite(img_rankId, Enum_Altas.altas_Rank.ToString(), "Rank_img_1");
                // Resizes the badge to the pixel size of the sprite just assigned, so it follows
                // the sprite rather than the layout size.
                img_rankId.SetNativeSize();
                txt_rankId.gameObject.SetActive(true);
                txt_rankId.text = "1";
                // Default frame for ranks 1 to 3; the name check just below overrides it.
                SpriteManager.instance.SetImgSprite(img_frame_name_top3, Enum_Altas.altas_Rank.ToString(), "Rank_img_frame_2");
                // Only an exact match with this literal changes the frame and shows the overlay;
                // any other name, null included, keeps the default frame.
                if (name == "斧头帮")
                {
                    SpriteManager.instance.SetImgSprite(img_frame_name_top3, Enum_Altas.altas_Rank.ToString(), "Rank_img_frame_3");
                    img_frame_name_topzhezao.gameObject.SetActive(true);
                }
       
            }
            else if (rank == 2)
            {

                SpriteManager.instance.SetImgSprite(img_rankId, Enum_Altas.altas_Rank.ToString(), "Rank_img_2");
                img_rankId.SetNativeSize();
                txt_rankId.gameObject.SetActive(true);
                txt_rankId.text = "2";
                SpriteManager.instance.SetImgSprite(img_frame_name_top3, Enum_Altas.altas_Rank.ToString(), "Rank_img_frame_2");
                if (name == "斧头帮")
                {
                    SpriteManager.instance.SetImgSprite(img_frame_name_top3, Enum_Altas.altas_Rank.ToString(), "Rank_img_frame_3");
                    img_frame_name_topzhezao.gameObject.SetActive(true);
                }
          
            }
            else if (rank == 3)
            {

                // Rank 3 uses the same badge sprite as rank 2, so only the label text tells them
                // apart.
                SpriteManager.instance.SetImgSprite(img_rankId, Enum_Altas.altas_Rank.ToString(), "Rank_img_2");
                img_rankId.SetNativeSize();
                txt_rankId.gameObject.SetActive(true);
                txt_rankId.text = "3";
                SpriteManager.instance.SetImgSprite(img_frame_name_top3, Enum_Altas.altas_Rank.ToString(), "Rank_img_frame_2");
                if (name == "斧头帮")
                {
                    SpriteManager.instance.SetImgSprite(img_frame_name_top3, Enum_Altas.altas_Rank.ToString(), "Rank_img_frame_3");
                    img_frame_name_topzhezao.gameObject.SetActive(true);
                }
            }
            else if (rank == 4)
            {

                // Ranks 4 to 9 already use Rank_img_frame_3, so here a name match only adds the
                // overlay; for example rank 5 with a matching name ends with badge Rank_img_3,
                // label "5", frame Rank_img_frame_3 and the overlay shown.
                SpriteManager.instance.SetImgSprite(img_rankId, Enum_Altas.altas_Rank.ToString(), "Rank_img_3");
                img_rankId.SetNativeSize();
                txt_rankId.gameObject.SetActive(true);
                txt_rankId.text = "4";
                SpriteManager.instance.SetImgSprite(img_frame_name_top3, Enum_Altas.altas_Rank.ToString(), "Rank_img_frame_3");
                if (name == "斧头帮")
                {
                    SpriteManager.instance.SetImgSprite(img_frame_name_top3, Enum_Altas.altas_Rank.ToString(), "Rank_img_frame_3");
                    img_frame_name_topzhezao.gameObject.SetActive(true);
                }
            }
            else if (rank == 5)
            {

                SpriteManager.instance.SetImgSprite(img_rankId, Enum_Altas.altas_Rank.ToString(), "Rank_img_3");
                img_rankId.SetNativeSize();
                txt_rankId.gameObject.SetActive(true);
                txt_rankId.text = "5";
                SpriteManager.instance.SetImgSprite(img_frame_name_top3, Enum_Altas.altas_Rank.ToString(), "Rank_img_frame_3");
                if (name == "斧头帮")
                {
                    SpriteManager.instance.SetImgSprite(img_frame_name_top3, Enum_Altas.altas_Rank.ToString(), "Rank_img_frame_3");
                    img_frame_name_topzhezao.gameObject.SetActive(true);
                }
         
            }
            else if (rank == 6)
            {

                SpriteManager.instance.SetImgSprite(img_rankId, Enum_Altas.altas_Rank.ToString(), "Rank_img_3");
                img_rankId.SetNativeSize();
                txt_rankId.gameObject.SetActive(true);
                txt_rankId.text = "6";
                SpriteManager.instance.SetImgSprite(img_frame_name_top3, Enum_Altas.altas_Rank.ToString(), "Rank_img_frame_3");
                if (name == "斧头帮")
                {
                    SpriteManager.instance.SetImgSprite(img_frame_name_top3, Enum_Altas.altas_Rank.ToString(), "Rank_img_frame_3");
                    img_frame_name_topzhezao.gameObject.SetActive(true);
                }
            }
            else if (rank == 7)
            {

                SpriteManager.instance.SetImgSprite(img_rankId, Enum_Altas.altas_Rank.ToString(), "Rank_img_3");
                img_rankId.SetNativeSize();
                txt_rankId.gameObject.SetActive(true);
                txt_rankId.text = "7";
                SpriteManager.instance.SetImgSprite(img_frame_name_top3, Enum_Altas.altas_Rank.ToString(), "Rank_img_frame_3");
                if (name == "斧头帮")
                {
                    SpriteManager.instance.SetImgSprite(img_frame_name_top3, Enum_Altas.altas_Rank.ToString(), "Rank_img_frame_3");
                    img_frame_name_topzhezao.gameObject.SetActive(true);
                }
            }
            else if (rank == 8)
            {

                SpriteManager.instance.SetImgSprite(img_rankId, Enum_Altas.altas_Rank.ToString(), "Rank_img_3");
                img_rankId.SetNativeSize();
                txt_rankId.gameObject.SetActive(true);
                txt_rankId.text = "8";
                SpriteManager.instance.SetImgSprite(img_frame_name_top3, Enum_Altas.altas_Rank.ToString(), "Rank_img_frame_3");
                if (name == "斧头帮")
                {
                    SpriteManager.instance.SetImgSprite(img_frame_name_top3, Enum_Altas.altas_Rank.ToString(), "Rank_img_frame_3");
                    img_frame_name_topzhezao.gameObject.SetActive(true);
                }
            }
            else if (rank == 9)
            {

                SpriteManager.instance.SetImgSprite(img_rankId, Enum_Altas.altas_Rank.ToString(), "Rank_img_3");
                img_rankId.SetNativeSize();
                txt_rankId.gameObject.SetActive(true);
                txt_rankId.text = "9";
                SpriteManager.instance.SetImgSprite(img_frame_name_top3, Enum_Altas.altas_Rank.ToString(), "Rank_img_frame_3");
                if (name == "斧头帮")
                {
                    SpriteManager.instance.SetImgSprite(img_frame_name_top3, Enum_Altas.altas_Rank.ToString(), "Rank_img_frame_3");
                    img_frame_name_topzhezao.gameObject.SetActive(true);
                }
            }
           
        }
    }
}
