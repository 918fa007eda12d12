/*
 * Init splits rows of Chinese surname characters into one list entry per character, then appends
 * the single two-character surname at the end.
 */
using System.Collections.Generic;

namespace ParseLib2
{
    public class FamilyName
    {
        public static void Init(ref List<string> names)
        {
            List<string> baijiaxing = new List<string>();
            baijiaxing.Add("王李张刘陈杨黄吴赵周徐孙马朱胡林郭何高罗郑梁谢宋唐许邓冯韩曹");
            baijiaxing.Add("曾彭萧蔡潘田董袁于余叶蒋杜苏魏程吕丁沈任姚卢傅钟姜崔谭廖范汪");
            baijiaxing.Add("陆金石戴贾韦夏邱方侯邹熊孟秦白江阎薛尹段雷黎史龙陶贺顾毛郝龚");
            baijiaxing.Add("邵万钱严赖覃洪武莫孔汤向常温康施文牛樊葛邢安齐易乔伍庞颜倪庄");
            baijiaxing.Add("聂章鲁岳翟殷詹申欧耿关兰焦俞左柳甘祝包宁尚符舒阮柯纪梅童凌毕");
            baijiaxing.Add("单季裴霍涂成苗谷盛曲翁冉骆蓝路游辛靳管柴蒙鲍华喻祁蒲房滕屈饶");
            baijiaxing.Add("解牟艾尤阳时穆农司卓古吉缪简车项连芦麦褚娄窦戚岑景党宫费卜冷");
            baijiaxing.Add("晏席卫米柏宗瞿桂全佟应臧闵苟邬边卞姬师和仇栾隋商刁沙荣巫寇桑");
            baijiaxing.Add("郎甄丛仲虞敖巩明佘池查麻苑迟邝官封谈匡鞠惠荆乐冀郁胥南班储原");
            baijiaxing.Add("栗燕楚鄢劳谌奚皮粟冼蔺楼盘满闻位厉伊仝区郜海阚花权强帅屠豆朴");
            baijiaxing.Add("盖练廉禹井祖漆巴丰支卿国狄平计索宣晋相初门云容敬来扈晁芮都普");
            baijiaxing.Add("阙浦戈伏鹿薄邸雍辜羊阿乌母裘亓修邰赫杭况那宿鲜印逯隆茹诸战慕");
            baijiaxing.Add("危玉银亢嵇公哈湛宾戎勾茅利于呼居揭干但尉冶斯元束檀衣信展阴昝");
            baijiaxing.Add("智幸奉植衡富尧闭由闫付步代降巨汶郗肖宣郇槐招要");
            // Each character of each row becomes its own entry in row order, and the caller's list
            // is not cleared; characters that sit in two rows, such as 于, are added twice.
            foreach (string line in baijiaxing)
            {
                foreach (char c in line)
                {
                    names.Add(c.ToString());
                }
            }
            names.Add("欧阳");
        }
    }
}
