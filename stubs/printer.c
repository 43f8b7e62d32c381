/*
 * Stand-in for the receipt printer (a device, not rebuilt here): printer LINK OUT [ok|near|out]
 * makes a pseudo-terminal, links its slave end at LINK and, until killed, answers DLE EOT n
 * (n 1 to 4) and GS r n (n 1 or 2) with its status, the paper as the third argument says, and
 * appends every other byte it receives to OUT.
 */
#define _GNU_SOURCE
#include <fcntl.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <termios.h>
#include <unistd.h>

int main(int argc, char **argv)
{
    const char *paper = argc > 3 ? argv[3] : "ok";
    int near = strcmp(paper, "near") == 0, end = strcmp(paper, "out") == 0;
    int m = posix_openpt(O_RDWR | O_NOCTTY), s, out, k = 0;
    unsigned char q[3], a;
    struct termios t;
    if (argc < 3 || m < 0 || grantpt(m) || unlockpt(m) || (s = open(ptsname(m), O_RDWR | O_NOCTTY)) < 0)
    {
        fprintf(stderr, "usage: printer LINK OUT [ok|near|out]\n");
        return 2;
    }
    tcgetattr(s, &t);
    cfmakeraw(&t);
    tcsetattr(s, TCSANOW, &t);
    unlink(argv[1]);
    if (symlink(ptsname(m), argv[1]) || (out = open(argv[2], O_WRONLY | O_CREAT | O_APPEND, 0644)) < 0)
    {
        perror(argv[1]);
        return 1;
    }
    while (read(m, &q[k], 1) == 1)
    {
        k++;
        if ((k == 1 && (q[0] == 0x10 || q[0] == 0x1d)) || (k == 2 && q[1] == (q[0] == 0x10 ? 0x04 : 0x72)))
            continue;
        if (k == 3 && q[0] == 0x10 && q[2] >= 1 && q[2] <= 4)
            a = 0x12 | (q[2] == 4 ? (near ? 0x0c : 0) | (end ? 0x60 : 0) : 0);
        else if (k == 3 && q[0] == 0x1d && (q[2] == 1 || q[2] == 2))
            a = q[2] == 1 ? (near ? 0x03 : end ? 0x0c : 0) : 0;
        else
        {
            write(out, q, k);
            k = 0;
            continue;
        }
        write(m, &a, 1);
        k = 0;
    }
    return 0;
}
