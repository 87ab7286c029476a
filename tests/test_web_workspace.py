import os

import pytest

UPLOADS = os.path.join(os.path.dirname(__file__), "..", "src", "Web_Workspace", "jobfileupload")


def register(browser):
    browser.open("/Web_Workspace/Registration.aspx?uid=JS0001&pass=secret")
    return browser.open("/Web_Workspace/JobConformation.aspx")


def upload(browser, name, content):
    register(browser)
    return browser.click("ImageButton2", {"FileUpload1": (name, content, "application/octet-stream")})


def test_page_without_registering_goes_to_error_page(browser):
    page = browser.open("/Web_Workspace/JobConformation.aspx")
    assert page.headers["Location"].endswith("/Web_Workspace/ErrorPage/Error.aspx?ErrorPage=YourNotLogIn")
    assert "You are not logged in." in browser.open("/Web_Workspace/ErrorPage/Error.aspx?ErrorPage=YourNotLogIn").text


def test_page_shows_header_footer_id_and_password(browser):
    page = register(browser)
    assert page.status_code == 200
    assert 'id="Header1_SignInButton"' in page.text and 'id="footer"' in page.text
    assert '<span id="lbluid" class="red_text" style="font-weight:normal;">JS0001</span>' in page.text
    assert '<span id="lblpass" class="red_text" style="font-weight:normal;">secret</span>' in page.text


@pytest.mark.parametrize("name", ["resume.pdf", "resume.doc", "RESUME.PDF"])
def test_resume_upload_is_saved(browser, name):
    page = upload(browser, name, b"resume")
    assert page.headers["Location"].endswith("/Web_Workspace/jobconformationthanks.aspx")
    with open(os.path.join(UPLOADS, browser.cookies["ASP.NET_SessionId"] + name), "rb") as f:
        assert f.read() == b"resume"


@pytest.mark.parametrize("name, size, error", [("big.pdf", 3 * 1024 * 1024, "upload"), ("resume.txt", 6, "upload"),
                                                   ("", 0, "Nofile")])
def test_resume_upload_refused(browser, name, size, error):
    page = upload(browser, name, b"x" * size)
    assert page.headers["Location"].endswith("/Web_Workspace/ErrorPage/Error.aspx?ErrorPage=" + error)
    assert not os.path.exists(os.path.join(UPLOADS, browser.cookies["ASP.NET_SessionId"] + name))


def test_view_resume_goes_to_thanks_page(browser):
    register(browser)
    page = browser.click("ImageButton")
    assert page.headers["Location"].endswith("/Web_Workspace/jobconformationthanks.aspx")


def test_view_resume_after_session_ends_goes_to_error_page(browser):
    register(browser)
    browser.cookies.clear()
    page = browser.click("ImageButton")
    assert page.headers["Location"].endswith("/Web_Workspace/ErrorPage/Error.aspx?ErrorPage=nouid")
