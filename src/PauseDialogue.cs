/*
 * Pause dialog that shows one random tip from the SysData/LoadTips JSON resource, parsed with
 * LitJson. The title is wrapped in an NGUI color tag, the description is broken every 22
 * characters, and the picture is loaded from the atlas named by the tip.
 */
using System; using System.IO; using System.Collections; using System.Collections.Generic; using UnityEngine;
using LitJson;

public class PauseDialogue : MonoBehaviour {
UILabel DescLabel;static string TextFileName="SysData/LoadTips";UISprite TipSprite;void Start() {DescLabel=transform.Find("Content/DescLabel").GetComponent<UILabel>();TipSprite=transform.Find("Content/TicpSprite").GetComponent<UISprite>();Tip tips=LoadTips();DescLabel.text="[fed902]"+tips.Title+"[-]"+AddLine(22,tips.Descrip);
/*动态加载图片*/

/* 首先从Resources资源中加载图集文件，获取图集对象*/
string ResourcePath="UIRes/UITexture/"+tips.ObjectName;UIAtlas atlase=Resources.Load(ResourcePath,typeof(UIAtlas)) as UIAtlas;TipSprite.atlas=atlase;TipSprite.spriteName=tips.SpriteName;}
void Update() {}
/// <summary>
/// Random.Range with int arguments excludes the upper bound, so any index of LoadTip can be picked.
/// </summary>
Tip LoadTips() {TextAsset json=Resources.Load(TextFileName) as TextAsset;LoadTips Param=JsonMapper.ToObject<LoadTips>(json.text);int Index=UnityEngine.Random.Range(0,Param.LoadTip.Length);return Param.LoadTip[Index];}
/// <summary>
/// For a 50-character text, LineValue is 2. Breaks go in at 22 and then at 22*2+1 = 45, where the
/// +1 skips the newline already added. Text of exactly 22 characters gets a trailing newline.
/// </summary>
string AddLine(int LineCount,string TextValue) {int ValueLenth=TextValue.Length;
/* 判断文本长度.不需要换行的没有必要处理*/
if(ValueLenth<LineCount)return TextValue;int LineValue=ValueLenth/LineCount;int NewLine=LineCount;for(int i=1;i<=LineValue;i++) {NewLine=LineCount*i+(i-1);TextValue=TextValue.Insert(NewLine,"\n");}return TextValue;}}
