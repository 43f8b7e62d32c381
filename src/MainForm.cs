using System;
using System.Windows.Forms;

namespace CSharpDemo
{
    public partial class MainForm : Form
    {
        public MainForm()
        {
            InitializeComponent();
        }

        #region 事件处理

        /// <summary>
        /// 打开打印机
        /// </summary>
        private void btnOpen_Click(object sender, EventArgs e)
        {
            // Shows the raw result of opening: 1 on success, a negative value on failure.
            MessageBox.Show(YkPosControl.OpenDevice().ToString());
        }

        /// <summary>
        /// 获取打印机状态
        /// </summary>
        private void btnIsConnected_Click(object sender, EventArgs e)
        {
            // The four queries run in order 1 to 4 and are joined with "|", e.g. results 1, 18, 0,
            // 96 show "1|18|0|96" and a newline.
            int r = YkPosControl.GetStatus(1);
            int s = YkPosControl.GetStatus(2);
            int t = YkPosControl.GetStatus(3);
            int u = YkPosControl.GetStatus(4);//纸尽标志
            string str = r.ToString();
            str += "|";
            str += s.ToString();
            str += "|";
            str += t.ToString();
            str += "|";
            str += u.ToString();
            str += "\n";
            //以下是具体 状态判断
            if ((r & 0x40) > 0)
            { }//打印机报错
            if ((r & 0x20) > 0)
            { }//纸尽
            if ((r & 0x08) > 0)
            { }//纸尽
            if ((s & 0x40) > 0)
            { }//Flash合法
            if ((s & 0x20) > 0)
            { }//已经写入Flash
            if ((s & 0x08) > 0)
            { }//钱箱未开开
            if ((s & 0x04) > 0)
            { }//钱箱一开始是高电平
            if ((t & 0x40) > 0)
            { }//存在错误条件
            if ((t & 0x20) > 0)
            { }//打印机机盖开盖
            if ((t & 0x08) > 0)
            { }//打印头温度大于60度
            if ((t & 0x04) > 0)
            { }//打印头处于脱机状态
            // Either bit 5 or bit 6 set adds the paper-out line, e.g. u = 0x20.
            if (u > 0 && (u & 0x60) > 0)
            {
                str += "纸尽\n";
            }
            // This check is independent of the one above, so 0x6C adds both lines. A negative
            // result is a failed query, not a reading, and adds neither.
            if (u > 0 && (u & 0x0C) > 0)
            {
                str += "纸将尽\n";
            }
            MessageBox.Show(str);
        }

        /// <summary>
        /// 打印demo
        /// </summary>
        private void btnPrint_Click(object sender, EventArgs e)
        {
            string str = "123\n123\n123\n123\n123\n123\n123\n123\n123\n123\n123\n123\n123\n123\n123\n123\n123\n123\n123\n123\n123\n123\n123\n123\n123\n123\n123\n123\n123\n123\n123\n123\n123\n123\n123\n123\n";
            System.Text.StringBuilder strg = new System.Text.StringBuilder(str);//类型转换
            YkPosControl.PrintStr(strg);
            YkPosControl.CutPaper();
        }

        /// <summary>
        /// 关闭打印机
        /// </summary>
        private void btnClose_Click(object sender, EventArgs e)
        {
            YkPosControl.CloseDevice();
        }

        #endregion
    }
}
